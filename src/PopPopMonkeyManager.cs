using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Manager for popopico game
/// </summary>
public class PopPopMonkeyManager : MainGameScript
{
    /// <summary>
    /// Life manager
    /// </summary>
	public LifeHUD Life;

	/// <summary>
	/// Hera goodt FX
	/// </summary>
	public AudioClip HeraGoodFX;

	/// <summary>
	/// Hera bad FX
	/// </summary>
	public AudioClip HeraBadFX;

    /// <summary>
    /// Sunet cand daca se da click pe element gresit
    /// </summary>
	public AudioClip BadFX;

    /// <summary>
    /// The hammer poof fx
    /// </summary>
    public AudioClip hammerPoofFX;

    /// <summary>
    /// Tip character
    /// </summary>
	public PopPopMonkey[] Characters;

    /// <summary>
    /// Array to for spawning the holes
    /// </summary>
	public Transform[] Holes;

    /// <summary>
    /// Hammer throw when you click on right answer
    /// </summary>
    public Transform Hammer;

    /// <summary>
    /// Particle system player
    /// </summary>
    public ParticleSystem PoofFX;
    
    /// <summary>
    /// Number of object to click
    /// </summary>
	public int ToAsk;

    /// <summary>
    /// Asked
    /// </summary>
    [ReadOnly()]
	public int asked = 0;

    /// <summary>
    /// Randomizer position
    /// </summary>
	private Randomizer HoleRandom;
	
    /// <summary>
    /// Randomizer character
    /// </summary>
	private Randomizer CharacterRandom;

    /// <summary>
    /// The sound manager referance
    /// </summary>
	SoundManager sManger;

	/// <summary>
	/// Hara main monkey good sound clip
	/// </summary>
	SoundClip HeraGoodFXClip;

	/// <summary>
	/// Hara main monkey bad sound clip
	/// </summary>
	SoundClip HeraBadFXClip;

    /// <summary>
    /// Bad sound clip
    /// </summary>
	SoundClip BadFXClip;

	/// <summary>
	/// Hammer Poof clip
	/// </summary>
	SoundClip hammerPoofFXClip;

    /// <summary>
    /// Interval monkey spawned
    /// </summary>
    public float MonkeySpawnInterval = 2.0f;

    /// <summary>
    /// Monkey on Screen
    /// </summary>
    private List<PopPopMonkey> MonkeyOnScreen = new List<PopPopMonkey>();

	/// <summary>
	/// Start this instance
	/// </summary>
	private void Start()
	{
        SoundManager.reset();
        sManger = SoundManager.getInstance();
        HeraGoodFXClip = sManger.addSound(HeraGoodFX, "SFX");
        HeraBadFXClip = sManger.addSound(HeraBadFX, "SFX");
        BadFXClip = sManger.addSound(BadFX, "SFX");
		hammerPoofFXClip = sManger.addSound(hammerPoofFX, "SFX");
		HoleRandom = new Randomizer(Holes ,false);
        CharacterRandom = new Randomizer(Characters,false);
        StartCoroutine("SpawnMonkey");
	}

	/// <summary>
	/// Spawn one monkey Character
	/// </summary>
	/// <returns>Wait time</returns>
	IEnumerator SpawnMonkey()
	{
		// Draws hole and character again until neither matches a character on screen, so no hole
		// and no character type are used twice at the same time.
		int HoleIndex = -1;
		bool good = false;
		int CharacterIndex = -1;
		int LoopCount = 0;
		while (!good)
		{
			HoleIndex = HoleRandom.getRandom(true);
			CharacterIndex = CharacterRandom.getRandom(true);
			good = true;
			foreach(PopPopMonkey character in MonkeyOnScreen)
			{
				if (character.CurrentHoleIndex == HoleIndex || character.type == CharacterIndex)
				{
					good = false;
				}
			}
			// After more than 10 failed draws the loop yields one frame, so the frame is not
			// blocked while every hole or type is in use.
			if(!good && LoopCount>10)
			{
				LoopCount = 0;
				yield return new WaitForEndOfFrame();
			}
			LoopCount++;
		}
        // Spawns 3.8 below the hole; DoMonkeyUp then raises it 3.04, so it peeks out 0.76 below
        // the hole's y.
        Vector3 monkeyPosition = new Vector3(Holes[HoleIndex].position.x, Holes[HoleIndex].position.y - 3.8f);
        PopPopMonkey tempCharacter = Instantiate(Characters[CharacterIndex], monkeyPosition, Quaternion.identity);
        // Holes with index above 3 show variant 0 and the others show variant 1.
        tempCharacter.CharacterSequence.setCurrentChildIndex(HoleIndex>3?0:1);
        tempCharacter.DoMonkeyUp();
        tempCharacter.MonkeyComplete += CharacterComplete;
        tempCharacter.CurrentHoleIndex = HoleIndex;
        MonkeyOnScreen.Add(tempCharacter);
        tempCharacter.GetComponent<ObjectSequence>().CurrentChild.AddComponent<MouseEventSystem>().MouseEvent += doCharacterClick;
        yield return new WaitForSeconds(MonkeySpawnInterval);
		// Schedules the next spawn by name, so StopCoroutine("SpawnMonkey") can stop the whole
		// chain.
		StartCoroutine("SpawnMonkey");
		yield return new WaitForSeconds(1.6f);
		// Type 0 that was not clicked within 1.6 seconds of the next spawn plays the bad sound; a
		// click sets audioBad to false.
		if (tempCharacter.audioBad && tempCharacter.type == 0)
		{
			Debug.Log("Bad Sound");
			sManger.Play(HeraBadFXClip);
		}
	}

	/// <summary>
	/// Monkey character complete the popup
	/// </summary>
	/// <param name="target"> The PopPopCharacter Monkey</param>
	private void CharacterComplete(PopPopMonkey target)
	{
        MonkeyOnScreen.Remove(target);
	}

	/// <summary>
	/// Clicked on the monkey
	/// </summary>
	/// <param name="target"> monkey character</param>
    /// <param name="type"> The mouse event type</param>
	private void doCharacterClick(GameObject target, EduUtils.Events.MouseEventType type)
	{
		// Expects the clicked object to be a direct child of the character root, which holds
		// PopPopMonkey.
		PopPopMonkey tempParent = target.transform.parent.GetComponent<PopPopMonkey>();
        // IsHit is set before anything else, so repeated clicks on the same character are ignored.
        if (type == EduUtils.Events.MouseEventType.CLICK && !tempParent.IsHit)
        {
			tempParent.audioBad = false;
			tempParent.IsHit = true;
            StartCoroutine(SpawnHammer(tempParent, target));
            if (tempParent.type == 0)
            {
				Debug.Log("Good");
				StartCoroutine(HeraAngryAudio());
                asked++;
                // asked is incremented first, so the ToAsk-th good hit wins.
                if (asked >= ToAsk)
                {
                    Debug.Log("End Game Good");
                    StopCoroutine("SpawnMonkey");
                    die(1);
					return;
                }
            }
			else
			{
                if (Life.decreaseLifes() <= 0)
                {
                    Debug.Log("End Game Bad");
                    StopCoroutine("SpawnMonkey");
                    die(0);
                    return;
				}
				StartCoroutine(doBadSound());
                Debug.Log("Bad Click");
            }
        }
	}

	/// <summary>
	/// Do Bad sound when you click on the wrong thing
	/// </summary>
	/// <returns> Wait time</returns>
	IEnumerator doBadSound()
	{
        sManger.Play(hammerPoofFXClip);
        // The bad sound starts half a second before the poof clip ends.
        yield return new WaitForSeconds(hammerPoofFX.length - 0.5f);
        sManger.Play(BadFXClip);
	}

    /// <summary>
    /// Spawn a hammer who poofs
    /// </summary>
    /// <param name="TargetParent"> The character that was clicked</param>
    /// <param name="target"> The element that was clicked</param>
    /// <returns> Wait time for animation</returns>
    private IEnumerator SpawnHammer(PopPopMonkey TargetParent, GameObject target)
	{
		Color transparent = new Color(1, 1, 1, 0);
        // The hammer is placed at a fixed offset from the hole, (6.26, 2.53), not from the clicked
        // sprite.
        Vector3 HammerPosition = new Vector3(Holes[TargetParent.CurrentHoleIndex].position.x + 6.26f, Holes[TargetParent.CurrentHoleIndex].position.y + 2.53f);
        Transform TempHammer = Instantiate(Hammer, HammerPosition, Quaternion.identity);
        yield return new WaitForSeconds(0.45f);
        // The hammer fades over 0.15 seconds after 0.45 seconds, then destroys itself.
        TempHammer.GetComponent<SpriteRenderer>().DOColor(transparent, 0.15f).SetEase(Ease.Linear).OnComplete(()=> {
            Destroy(TempHammer.gameObject);
        });
        Vector3 PoofPosition = new Vector3(target.transform.position.x, target.transform.position.y + 1.75f);
		Instantiate(PoofFX, PoofPosition, Quaternion.identity);
    }

    /// <summary>
    /// Level the audio of hera with the shet audio
    /// </summary>
    /// <returns> Wait time for the sounds</returns>
	IEnumerator HeraAngryAudio()
	{

        sManger.Play(hammerPoofFXClip);
        yield return new WaitForSeconds(0.5f);
		Debug.Log("Good Sound!");
		sManger.Play(HeraGoodFXClip);
	}

}
