/*
 * Drives the Hera character's pop-up: the inherited rise tween ends in DoMonkeyDown, which here
 * runs MoveHeraHead instead of the base timed wait. The coroutine mirrors the head, switches to a
 * hit or non-hit pose, then sinks 3.04 units and calls DispatchComplete.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Hera character class
/// </summary>
public class PopPopHera : PopPopMonkey {   
	
    /// <summary>
    /// Do monkey up
    /// </summary>
	public override void DoMonkeyUp()
	{
		base.DoMonkeyUp();
	}

    /// <summary>
    /// Move Hera head
    /// </summary>
    /// <returns>Wait time</returns>
	IEnumerator MoveHeraHead()
	{
        Transform HeraHead = CharacterSequence.CurrentChild.transform;
        Transform HeraHeadIdle = HeraHead.GetChild(0).transform;
        // Four flips leave the head facing its starting way, and once IsHit is set the remaining
        // flips run without waiting.
        for (int i = 0;i < 4; i++)
        {
            HeraHeadIdle.localScale = new Vector3(HeraHeadIdle.localScale.x * -1f, 1, 1);
            HeraHeadIdle.localPosition = new Vector3(HeraHeadIdle.localScale.x == -1 ? -0.36f : 0, 2.81f, 0);
            if (!IsHit)
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
        // If not hit, IsHit is set so later clicks are ignored and child 2 is shown; if hit, child
        // 1 is shown.
        if (!IsHit)
		{
            IsHit = true;
			yield return new WaitForSeconds(0.1f);
            HeraHeadIdle.gameObject.SetActive(false);
            HeraHead.GetChild(2).gameObject.SetActive(true);
		}
		else
		{
            HeraHeadIdle.gameObject.SetActive(false);
            HeraHead.GetChild(1).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
		}
        yield return new WaitForSeconds(0.6f);
        transform.DOMoveY(gameObject.transform.position.y - 3.04f, 0.5f).SetEase(Ease.Linear).OnComplete(DispatchComplete);
	}
	
    /// <summary>
    /// Do monkey down
    /// </summary>
	protected override void DoMonkeyDown()
	{
		StartCoroutine(MoveHeraHead());
	}
}
