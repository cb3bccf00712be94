using System.Collections;
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Class for Popoppy monkey character
/// </summary>
public class PopPopMonkey : MonoBehaviour
{
    /// <summary>
    /// Monkey Complete
    /// </summary>
    public event UnityAction<PopPopMonkey> MonkeyComplete;

    /// <summary>
    /// The character sequence
    /// </summary>
    public ObjectSequence CharacterSequence;

    /// <summary>
    /// Current hole index
    /// </summary>
    [ReadOnly()]
    public int CurrentHoleIndex = -1;

    /// <summary>
    ///Check if the monkey was hit
    /// </summary>
    public bool IsHit = false;

    /// <summary>
    /// The speed that the monkey will come down
    /// </summary>
    public float GoDownDelay = 2;

	/// <summary>
	/// Tip character monkey || hera
	/// </summary>
	public int type = 0;

    /// <summary>
    /// Bad audio play
    /// </summary>
    public bool audioBad = true;

    /// <summary>
    /// Function for monkey go up
    /// </summary>
    public virtual void DoMonkeyUp()
	{
		// Goes up 3.04 units in half a second; the down tweens use the same distance so the
		// character returns to its start.
		transform.DOMoveY(gameObject.transform.position.y + 3.04f, 0.5f).SetEase(Ease.Linear).OnComplete(DoMonkeyDown);
	}

    /// <summary>
    /// Function for monkey go Down
    /// </summary>
	protected virtual void DoMonkeyDown()
	{
		StartCoroutine(MokeyHit());
	}

    /// <summary>
    /// Function for monkey complete
    /// </summary>
	protected void DispatchComplete()
	{
		// The manager must be told before DestroyImmediate so it can drop this character from its
		// on-screen list.
		if(MonkeyComplete!=null)
		{
			MonkeyComplete(this);
		}
        DestroyImmediate(gameObject);
	}
	
    /// <summary>
    /// Monkey hit
    /// </summary>
    /// <returns>Wait time</returns>
	private IEnumerator MokeyHit()
	{
		// Stays up for GoDownDelay seconds before it can go down.
		yield return new WaitForSeconds(GoDownDelay);
		if (IsHit)
		{
			// A hit character waits an extra 0.6 seconds so the hit is visible; one that was not
			// hit is marked hit so it can no longer be clicked on the way down.
			yield return new WaitForSeconds(0.6f);
		}
		else
		{
			IsHit = true;
		}
		transform.DOMoveY(gameObject.transform.position.y - 3.04f, 0.5f).SetEase(Ease.Linear).OnComplete(DispatchComplete);
	}
}
