/*
 * Runs a two-step sorting game. PutQ picks a random toy set and names one of its two toys, and the
 * player must click the toy in the other slot of that set. SelectShelf then picks a shelf with a
 * free slot, and the player must click it; putToyToShelf activates the free slot, jumps the toy
 * there and calls PutQ again. canClick gates toy clicks, while shelfClick gates shelf clicks and
 * switches the listen button between the shelf prompt and the toy prompt. A wrong toy or shelf
 * costs a life and is blocked for the rest of that step, with die(0) at zero lives and die(1) once
 * Asked reaches toAsk.
 */
using System.Collections.Generic;

using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Interface;

public class ToySeekerGame : MainGameScript
{
	public LifeHUD lifeHud;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip[] ShelfClips;
	public AudioClip[] HandsClips;
	public AudioClip[] FrontVoiceClips;
	public AudioClip[] BackVoiceClips;
	public ParticleSystemCleaner starFX;
	public Transform listenButton;
	public Transform[] Shelfs;
	public Transform[] AllItems;

	[ReadOnly]
	public int Asked = 0;
	public int toAsk = 0;
	/// <summary>
	/// questionRandom yields an index into AllItems, and shelfRandom an index into Shelfs.
	/// </summary>
	Randomizer questionRandom;
	Randomizer shelfRandom;

	/// <summary>
	/// Indexes Shelfs, ShelfSounds and the shelf label array alike, so all three must follow the
	/// same shelf order.
	/// </summary>
	private int askedShelfIndex = 0;
	private Transform selectedTarget;
	private List<Transform> badTargets;
	/// <summary>
	/// The two ObjectSequences of the asked set. Index toAskFromSet is the named toy, and the other
	/// index is the toy to click.
	/// </summary>
	private ObjectSequence[] setSequence;
	/// <summary>
	/// True from a correct toy click until a correct shelf click. While true, toy clicks are
	/// blocked through canClick.
	/// </summary>
	private bool shelfClick;
	private int toAskFromSet = 0;
	/// <summary>
	/// Index into AllItems. Set 0 keeps its toys as placed and is prompted with the hand clips.
	/// </summary>
	private int askedQuestionIndex = 0;

	public bool canClick = true;
	/// <summary>
	/// Text that DoSoundClip only logs. The player hears the clips chosen in MakeSound.
	/// </summary>
	private string soundName = string.Empty;
	private string toyName = string.Empty;
    // Sound Object to control audio
    private SoundManager sManager;

    //Teacher Voice Sound Clips
    private SoundClip goodFXClip;

    private SoundClip badFXClip;

    private SoundClip[] ShelfSounds;

    private SoundClip[] FrontVoiceSounds;
    
    private SoundClip[] BackVoiceSounds;
    
    private SoundClip[] HandVoiceSounds;

    private List<SoundClip[]> SoundsArray;

	// Use this for initialization
	void Start()
	{
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(this.goodFX, SoundMainType.SFX);
        badFXClip = sManager.addSound(this.badFX, SoundMainType.SFX);
        ShelfSounds = sManager.addSounds(this.ShelfClips, SoundMainType.VOICE).ToArray();
        FrontVoiceSounds = sManager.addSounds(this.FrontVoiceClips, SoundMainType.VOICE).ToArray();
        BackVoiceSounds = sManager.addSounds(this.BackVoiceClips, SoundMainType.VOICE).ToArray();
        HandVoiceSounds = sManager.addSounds(this.HandsClips, SoundMainType.VOICE).ToArray();
        // The list index matches toAskFromSet: 0 picks FrontVoiceSounds and 1 picks
        // BackVoiceSounds.
        SoundsArray = new List<SoundClip[]> { FrontVoiceSounds, BackVoiceSounds };
		foreach (Transform shelf in this.Shelfs)
		{
			// add clicking event on each shelf
			shelf.gameObject.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(this.ShelfClickEvent);
		}

		// add clickng event on the sound button
		this.listenButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(this.MakeSound);

		// randomize the toys
		this.questionRandom = new Randomizer(this.AllItems);

		// randomize the shelfs
		this.shelfRandom = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom>(this.Shelfs);

		// SetToysIndex ends by calling PutQ, so the first question is asked from Start.
		this.SetToysIndex();
	}

    private void MakeSound(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // During the shelf step the button replays the shelf name, and it is skipped while
            // that clip is still playing so it does not overlap.
            if(shelfClick)
            {
                if (!sManager.IsPlaying(ShelfSounds[askedShelfIndex]))
                {
                    sManager.Play(ShelfSounds[askedShelfIndex]);
                }
                return;
            }
            if (askedQuestionIndex == 0)
            {
                if (!sManager.IsPlaying(toAskFromSet == 0 ? HandVoiceSounds[0] : HandVoiceSounds[1]))
                {
                    sManager.Play(toAskFromSet == 0 ? HandVoiceSounds[0] : HandVoiceSounds[1]);
                }
            }
            else
                if (!sManager.IsPlaying(toAskFromSet == 0 ? SoundsArray[0][setSequence[0].CurrentChildIndex] : SoundsArray[1][setSequence[1].CurrentChildIndex]))
                {
                    sManager.Play(toAskFromSet == 0 ? SoundsArray[0][setSequence[0].CurrentChildIndex] : SoundsArray[1][setSequence[1].CurrentChildIndex]);
                }
        }
    }

    private void SetToysIndex()
    {
        // Front toys take indices from 0..6 and back toys from 7..13, so a set's two toys come
        // from different ranges.
        var firstRandom = new Randomizer(0, 6);
        var secondRandom = new Randomizer(7, 13);
        firstRandom.randomRule.addBlock(2);
        firstRandom.randomRule.addBlock(3);
        for (int i = 0; i < this.AllItems.Length; i++)
        {
            ObjectSequence[] modelSequences = this.AllItems[i].GetComponentsInChildren<ObjectSequence>();
            // Range with int bounds excludes the maximum, so FrontRandom is 0 or 1 and BackRandom
            // is the other. Which sequence gets the front range is chosen per set.
            int FrontRandom = UnityEngine.Random.Range(0, 2);
            int BackRandom = (FrontRandom == 0) ? 1 : 0;
            if (i == 0)  //question categorie
            {
                for (int j = 0; j < modelSequences.Length; j++)
                {
                    // GetOrAddComponent reuses an existing MouseEventSystem instead of adding a
                    // second one.
                    modelSequences[j].CurrentChild.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(this.ToysClickEvent);
                }
            }
			else 
			{
				modelSequences[FrontRandom].setCurrentChildIndex(firstRandom.getRandom());
				modelSequences[BackRandom].setCurrentChildIndex(secondRandom.getRandom());
				modelSequences[FrontRandom].CurrentChild.GetOrAddComponent<EduUtils.Events.MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(this.ToysClickEvent);
				modelSequences[BackRandom].CurrentChild.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(this.ToysClickEvent);
			}
        }

        this.PutQ();
	}

	private void PutQ()
	{
        // Asked is raised only when a question is posed. With toAsk = 3, three questions are asked
        // and the fourth call ends the game.
        if (Asked >= toAsk)
        {
			Debug.Log("END GAME GOOD!");
			die(1);
			return;
		}
        badTargets = new List<Transform>();
		string soundItem = string.Empty;
        askedQuestionIndex = questionRandom.getRandom();
		setSequence = AllItems[askedQuestionIndex].GetComponentsInChildren<ObjectSequence>();
		this.toAskFromSet = UnityEngine.Random.Range(0, 2);
        // If the chosen sequence shows an index above 6, from the back range, the other one is
        // named instead. For sets 1 and up, the named toy therefore always shows 0..6.
        if (setSequence[toAskFromSet].CurrentChildIndex > 6)
            toAskFromSet = (toAskFromSet == 0) ? 1 : 0;
		if (askedQuestionIndex == 0)
		{
			soundItem = toAskFromSet == 0 ? "Jucaria din mîna stanga a lui bondarel " : "Jucaria din mîna dreapta a lui bondarel";
		}
		else
		{
			soundItem = toAskFromSet == 0 ? "Jucaria din fata lui " + setSequence[toAskFromSet].CurrentChild.name : "Jucaria din spatele lui " + setSequence[toAskFromSet].CurrentChild.name;
		}
		// The answer is the toy in the other slot. For example, with toAskFromSet = 0, the current
		// child name of setSequence[1] must be clicked.
		toyName = toAskFromSet == 0 ? setSequence[toAskFromSet + 1].CurrentChild.name : setSequence[toAskFromSet - 1].CurrentChild.name;
		listenButton.GetComponent<CircleCollider2D>().enabled = true;
		Asked++;
		canClick = true;
		soundName = soundItem;
        // The prompt is played at once by calling the button handler with a null target.
        MakeSound(null, MouseEventType.CLICK);
		DoSoundClip();
	}

	public void DoSoundClip()
	{
		Debug.Log(soundName);
	}

	private void SelectShelf()
	{
		string[] shelfSoundArray = { "Pe raftul de sus ", "Pe raftul din mijloc ", " Pe raftul de jos " };
		// hasPlace is true when the shelf's first two children are both active, so the loop
		// redraws until one of them is free.
		do
		{
			askedShelfIndex = shelfRandom.getRandom();
		} while (this.hasPlace(askedShelfIndex));
		soundName = shelfSoundArray[this.askedShelfIndex];
        MakeSound(null, MouseEventType.CLICK);
        DoSoundClip();
        // Re-enables every shelf collider, including those turned off by wrong clicks in the
        // previous shelf step.
        for (int i = 0; i < this.Shelfs.Length; i++)
        {
            Shelfs[i].GetComponent<BoxCollider2D>().enabled = true;
        }
	}

	private bool hasPlace(int askedShelf)
	{
        if (Shelfs[askedShelf].transform.GetChild(0).gameObject.activeSelf && Shelfs[askedShelf].transform.GetChild(1).gameObject.activeSelf)
			return true;
		return false;
	}

	private void ToysClickEvent(GameObject target, MouseEventType type)
	{
		// if click event and the events are activated
		if (type == MouseEventType.CLICK && canClick == true)
		{
			// if we've already clicked this object
			if (badTargets.Contains(target.transform))
			{
				return;
			}

			// if ok
			if (target.name.Equals(toyName))
			{
				Debug.Log("Good!");
				this.sManager.StopAll();
				this.sManager.Play(goodFXClip);
				// instanciate star to show score
				Instantiate(this.starFX, target.transform.position, this.transform.rotation);
				this.selectedTarget = target.transform;

				// remove the handler for click from this
				Destroy(target.GetComponent<MouseEventSystem>());
				this.canClick = false;
				this.shelfClick = true;
				SelectShelf();
			}
			else
			{
				if (this.lifeHud.decreaseLifes() <= 0)
				{
					this.canClick = false;
					Debug.Log("END GAME BAD!");
					die(0);
					return;
				}
				badFXClip.Play();
				// disable input to prevent repeated mistakes
				this.badTargets.Add(target.transform);
				Debug.Log("Bad");
			}
		}
	}

	private void ShelfClickEvent(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK && this.shelfClick)
		{
			// IndexOf gives -1 for a target not in Shelfs, which never equals askedShelfIndex.
			int shelfNumber = System.Array.IndexOf(this.Shelfs, target.transform);
			if (shelfNumber == this.askedShelfIndex)
			{
				shelfClick = false;
				this.sManager.StopAll();
				goodFXClip.Play();
				Debug.Log("Good!");
				Instantiate(this.starFX, Vector3.zero, this.transform.rotation);
				putToyToShelf();
			}
			else
			{
				if (this.lifeHud.decreaseLifes() <= 0)
				{
					this.shelfClick = false;
					Debug.Log("END GAME BAD!");
					die(0);
					return;
				}
				badFXClip.Play();
				// The wrong shelf's collider stays off until the next SelectShelf re-enables all
				// of them.
				target.GetComponent<BoxCollider2D>().enabled = false;
				Debug.Log("Bad!");
			}
		}
        
	}

	private void putToyToShelf()
	{
        // The listen button is disabled during the jump and re-enabled by the next PutQ.
        listenButton.GetComponent<CircleCollider2D>().enabled = false;

        Transform toyObject = null;
        // Takes the first inactive child of the shelf, which may lie beyond the two children
        // hasPlace checks.
        for (int i = 0; i < this.Shelfs[this.askedShelfIndex].transform.childCount; i++)
        {
            if (this.Shelfs[this.askedShelfIndex].transform.GetChild(i).gameObject.activeSelf == false)
            {
                toyObject = this.Shelfs[this.askedShelfIndex].transform.GetChild(i);
                break;
            }
        }
        // The slot object is shown at once, before the moving toy arrives.
        toyObject.gameObject.SetActive(true);

		SpriteRenderer rendStt = this.selectedTarget.GetComponent<SpriteRenderer>();
		// The toy's sorting order is raised by 2 during the jump and lowered again in OnComplete,
		// just before the next question starts.
		rendStt.sortingOrder += 2;

		// move object to location
		this.selectedTarget.transform.DOJump(toyObject.position, 2.5f, 1, 1f, false).OnComplete(() => {

			SpriteRenderer rend = this.selectedTarget.GetComponent<SpriteRenderer>();
			rend.sortingOrder -= 2;
			this.PutQ();
		});
	}
}
