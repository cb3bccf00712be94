/*
 * Plays a memory sequence game. PutQuestion picks a random order of dogs, DogBarkAnim plays each
 * dog's bark and barking animation in that order, and the player must click the dogs in the same
 * order. When DogBarkCount reaches DogsNeedToBark, FeedDogs throws each dog a biscuit and starts a
 * fade. The fade's FADE_IN callback then calls PutQuestion for a sequence one longer, capped at
 * four. A wrong click costs a life and replays the same order, and the reload button replays it
 * without penalty. The game ends with die(1) after ToAsk questions or die(0) at zero lives.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using System;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual.FadeScreen;
using EduUtils.Interface;

public class DogSimonSays : MainGameScript
{

    public LifeHUD Life;

    public AudioClip[] dogsBarkFX;

    /// <summary>
    /// Per dog, this is subtracted from its bark clip length to get how long the barking animation
    /// plays. It is indexed like dogsBarkFX and DogsAnimator.
    /// </summary>
    public float[] dogsBarkDelay;

    public AudioClip GoodFX;

    public AudioClip BadFX;

    public Animator[] DogsAnimator;

    /// <summary>
    /// DogMouth and BiscuitsPositions are indexed like DogsAnimator and are used as the biscuit's
    /// target and start.
    /// </summary>
    public GameObject[] DogMouth;

    public Transform[] BiscuitsPositions;

    public SpriteRenderer Biscuit;

    public GameObject ReloadButton;

    public ParticleSystem StarFX;

    public int ToAsk = 0;

    [ReadOnly]
    public int asked = 0;

    /// <summary>
    /// Rebuilt every question from DogsAnimator. Its values are used directly as dog indices.
    /// </summary>
    private Randomizer DogsOrder;

    /// <summary>
    /// Dogs already clicked correctly in this attempt. Clicking one again is ignored.
    /// </summary>
    private List<GameObject> DogWasClick = new List<GameObject>();

    /// <summary>
    /// Dog indices in barking order. ReloadLevel keeps it, so a replay repeats the same order.
    /// </summary>
    private List<int> DogCorrectOrder = new List<int>();

    private FadeScreen fadeScreen;

    /// <summary>
    /// Starts at 0 and PutQuestion adds 1 before each question, so sequences are 1, 2, 3, 4, 4, and
    /// so on.
    /// </summary>
    private int DogsNeedToBark;

    /// <summary>
    /// Position in DogCorrectOrder that the next click must match.
    /// </summary>
    private int DogBarkCount;

    /// <summary>
    /// 0 for the first question. Set to 0.25 s after the first fade and kept for later replays.
    /// </summary>
    private float timeToWaitBetweenLevels;

    private bool CanClick;


    // Sound Object to control audio
    private SoundManager sManager;

    //Dogs bark Sound
    private SoundClip[] dogsBarkFXClip;

    //Sound FX
    private SoundClip GoodFXClip;

    private SoundClip BadFXClip;

    // Use this for initialization
    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        dogsBarkFXClip = sManager.addSounds(this.dogsBarkFX, SoundMainType.VOICE).ToArray();
        GoodFXClip = sManager.addSound(this.GoodFX, SoundMainType.SFX);
        BadFXClip = sManager.addSound(this.BadFX, SoundMainType.SFX);
        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
        fadeScreen.FadeEvent += new FadeScreen.FadeDeleage(doFadeScreen);
        foreach (Animator dog in DogsAnimator)
        {
            dog.gameObject.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(doDogClick);
        }
        ReloadButton.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(doReload);
        // The first question starts straight away. CanClick stays false until DogBarkAnim ends.
        PutQuestion();
    }

    //When click on the dog
    private void doDogClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (CanClick == true)
            {
                if (DogWasClick.Contains(target))
                {
                    return;
                }
                // Cleared for every accepted click and set back only when more dogs remain, so
                // clicks cannot overlap the feed or replay.
                CanClick = false;
                // The clicked dog's index in DogsAnimator must equal the expected entry. IndexOf
                // gives -1 for an unknown Animator, which never matches.
                if (DogCorrectOrder[DogBarkCount] == Array.IndexOf(DogsAnimator, target.GetComponent<Animator>()))
                {
                    sManager.Play(GoodFXClip);
                    Instantiate(StarFX, target.transform.position, Quaternion.identity);
                    DogWasClick.Add(target);
                    DogBarkCount++;
                    Debug.Log("Good");
                    // For example, with DogsNeedToBark = 3, the third correct click makes the
                    // count 3 and starts the feeding.
                    if (DogBarkCount == DogsNeedToBark)
                    {
                        StartCoroutine(FeedDogs(target));
                    }
                    else
                    {
                        CanClick = true;
                    }
                }
                else
                {
                    sManager.Play(BadFXClip);
                    Debug.Log("Bad");
                    if (Life.decreaseLifes() <= 0)
                    {
                        Debug.Log("End Game Bad");
                        die(0);
                        return;
                    }
                    // Progress is reset and the same order replays, and CanClick stays false until
                    // the replay ends.
                    ReloadLevel();
                }
            }
        }
    }

    private void doReload(GameObject target, MouseEventType type)
    {
        // Requiring CanClick means a replay cannot start while barks or feeding are running.
        if (type == MouseEventType.CLICK && CanClick == true)
        {
            CanClick = false;
            ReloadLevel();
        }
    }

    #region Bark
    //To make the dog bark
    private IEnumerator DogBarkAnim()
    {

        yield return new WaitForSeconds(timeToWaitBetweenLevels);
        for (int i = 0; i < DogsNeedToBark; i++)
        {
            // Timing per dog: the sound starts, the barking animation begins 0.7 s later, and it
            // runs for the clip length minus that dog's delay. For example, a 1.5 s clip with a
            // 0.3 s delay barks for 1.2 s. A 0.25 s gap follows every dog but the last.
            sManager.Play(dogsBarkFXClip[DogCorrectOrder[i]]);
            yield return new WaitForSeconds(.7f);
            Animator DogBark = DogsAnimator[DogCorrectOrder[i]];
            DogBark.Play("dog1_barking");
            yield return new WaitForSeconds(dogsBarkFXClip[DogCorrectOrder[i]].Length - dogsBarkDelay[DogCorrectOrder[i]]);
            DogBark.Play("dog1_idle");
            if (i < DogsNeedToBark - 1)
            {
                yield return new WaitForSeconds(.25f);
            }

        }
        CanClick = true;
    }

    #endregion

    #region Feed Dogs
    //To make the dog get the biscuit
    private IEnumerator FeedDogs(GameObject target)
    {
        yield return new WaitForSeconds(.5f);
        Color transparent = new Color(1, 1, 1, 0);
        for (int i = 0; i < DogsNeedToBark; i++)
        {
            // Each dog in order is shown with child 0 hidden and child 1 shown, its Animator
            // disabled. A biscuit jumps to its mouth in 1.25 s while shrinking to half size, then
            // fades for 0.5 s. The 1.75 s wait covers both steps before the biscuit is destroyed.
            SpriteRenderer tempBiscuit = Instantiate(Biscuit, BiscuitsPositions[DogCorrectOrder[i]].position, Quaternion.identity);
            Animator DogBark = DogsAnimator[DogCorrectOrder[i]];
            DogBark.enabled = false;
            DogsAnimator[DogCorrectOrder[i]].transform.GetChild(0).gameObject.SetActive(false);
            DogsAnimator[DogCorrectOrder[i]].transform.GetChild(1).gameObject.SetActive(true);
            tempBiscuit.transform.DOJump(DogMouth[DogCorrectOrder[i]].transform.position, 2, 1, 1.25f).SetEase(Ease.Linear);
            tempBiscuit.transform.DOScale(.5f, 1.25f);
            tempBiscuit.DOColor(transparent, .5f).SetDelay(1.25f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(1.75f);
            Destroy(tempBiscuit.gameObject);
            DogBark.enabled = true;
        }
        // The fade starts only after every dog has been fed.
        fadeScreen.FadeInOut(.7f, .5f);
    }
    #endregion

    #region Fade Method
    //When fade out delegate start
    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        if (state == FadeState.FADE_IN)
        {
            // wait a bit to start
            timeToWaitBetweenLevels = .25f;

            PutQuestion();
        }
    }

    //Put the Question
    private void PutQuestion()
    {
        DogBarkCount = 0;
        // asked is raised before the check, so it counts questions started. With ToAsk = 3, the
        // fourth call ends the game, and ToAsk = 0 ends it on the first call.
        asked += 1;
        DogsNeedToBark += 1;
        if (asked > ToAsk)
        {
            Debug.Log("End Game Good");
            die(1);
            return;
        }
        // Because DogsNeedToBark is raised before this clamp, a value of 5 is cut back to 4 every
        // time.
        DogsNeedToBark = DogsNeedToBark > 4 ? 4 : DogsNeedToBark;
        DogCorrectOrder.Clear();
        DogWasClick.Clear();
        DogsOrder = new Randomizer(DogsAnimator);
        for (int i = 0; i < DogsNeedToBark; i++)
        {
            DogCorrectOrder.Add(DogsOrder.getRandom());
        }
        Debug.Log("NewOrder");
        StartCoroutine(DogBarkAnim());
    }

    /// <summary>
    /// Replays the current order without drawing a new one and without changing asked or
    /// DogsNeedToBark.
    /// </summary>
    private void ReloadLevel()
    {
        Debug.Log("Reload Level");
        DogBarkCount = 0;
        DogWasClick.Clear();
        StartCoroutine(DogBarkAnim());
    }
    #endregion
}
