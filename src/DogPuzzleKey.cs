/*
 * Runs a key-matching round. After a level is chosen, a cage showing a random child index slides
 * in, and the player must click the key whose ObjectSequence shows the same index. A correct key
 * flies into the keyhole, the cage contents fade, the cage slides off and a fade screen starts.
 * The fade's FADE_IN callback puts the key back and calls PutQuestion, which either ends the game
 * with die(1) or slides in a new cage. CanClick blocks input during the animations, and each wrong
 * key costs a life, with die(0) at zero lives.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Visual.FadeScreen;
using System;
using EduUtils.Sound;
using UnityEngine.Events;
using EduUtils.Interface;

public class DogPuzzleKey : MainGameScript
{
    public LifeHUD Life;

    public AudioClip GoodFX;

    public AudioClip BadFX;

    public GameObject[] KeyNumbers;

    public GameObject KeyHole;

    public ObjectSequence Cage;

    public ObjectSequence Door;

    public GradiDificultySelector LevelSelector;

    public ParticleSystem StarFX;

    /// <summary>
    /// Counts correct answers and is compared with ToAsk in PutQuestion.
    /// </summary>
    [ReadOnly]
    public int asked = 0;

    /// <summary>
    /// With 0, the first PutQuestion call ends the game at once, because 0 &gt;= 0.
    /// </summary>
    public int ToAsk = 0;

    /// <summary>
    /// Built in LevelLoad from 0 to childCount-1 of the chosen key set, so cage indices come from
    /// the same range the keys use.
    /// </summary>
    private Randomizer DogNumberRandom;

    /// <summary>
    /// Keys already clicked wrongly for the current cage. PutQuestion clears it, so a key that was
    /// wrong once can be right for the next cage.
    /// </summary>
    private List<GameObject> KeyWorng = new List<GameObject>();

    private FadeScreen fadeScreen;

    /// <summary>
    /// The clicked key and its position before the tween, saved so MoveKeyToTable can put it back
    /// after the fade.
    /// </summary>
    private Transform keyClick;

    private Vector3 keyClickPosition;

    private bool CanClick;

    private int currentLevel;

    /// <summary>
    /// The cage enters from x = -20, stops at x = 0 and leaves to x = 20. Only x is tweened and y
    /// is kept.
    /// </summary>
    private float CageStartPosition = -20f;

    private float CageEndPosition = 20f;

    /// <summary>
    /// Zero for the first question, which starts from LevelLoad. Set to 0.7 seconds before every
    /// later question.
    /// </summary>
    private float cageMoveInDelay;

    // Sound Object to control audio
    private SoundManager sManager;

    //Teacher Voice Sound Clips
    private SoundClip GoodFXClip;

    private SoundClip BadFXClip;

    // Use this for initialization
    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        GoodFXClip = sManager.addSound(this.GoodFX, SoundMainType.SFX);
        BadFXClip = sManager.addSound(this.BadFX, SoundMainType.SFX);
        // No key has a click handler until LevelLoad runs from this event, so clicks before a
        // level is chosen do nothing.
        LevelSelector.LevelSelcted += new UnityAction<int>(LevelLoad);
        CanClick = true;
    }

    #region Fade Method
    //When a key is clicked
    private void doKeyLevelClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (CanClick == true)
            {
                // Verifiy if alreally worng
                if (KeyWorng.Contains(target))
                {
                    return;
                }
                // Keys and cage are matched by child index, so every key set must share the cage's
                // index layout.
                if (target.GetComponent<ObjectSequence>().CurrentChildIndex == Cage.CurrentChildIndex)
                {
                    // Stays false until MoveCageIn finishes for the next question, which blocks
                    // clicks during the whole success sequence.
                    CanClick = false;
                    asked += 1;
                    Debug.Log("Good");
                    sManager.Play(GoodFXClip);
                    
                    StartCoroutine(DogMoveOutOfCage(target));
                }
                else
                {
                    sManager.Play(BadFXClip);
                    // CanClick is not changed here, so the player can go on trying the other keys.
                    KeyWorng.Add(target);
                    Debug.Log("Bad");
                    if (Life.decreaseLifes() <= 0)
                    {
                        Debug.Log("End Game Bad");
                        die(0);
                        return;
                    }
                }
            }
        }
    }

    //When clicked on the correct key
    private IEnumerator DogMoveOutOfCage(GameObject target)
    {
        Instantiate(this.StarFX, target.transform.position, Quaternion.identity);
        // The key is found by name under the active key set. If names repeat, the first match is
        // used.
        keyClick = KeyNumbers[currentLevel].transform.Find(target.name);
        keyClickPosition = keyClick.position;
        target.transform.DOMove(KeyHole.transform.position, 1.25f);
        target.transform.DOScale(0, 1.25f);
        // The wait equals the 1.25 s tween duration, so the door opens once the key reaches the
        // hole.
        yield return new WaitForSeconds(1.25f);
        Door.setCurrentChildIndex(1);
        Color transparent = new Color(1, 1, 1, 0);
        // Each piece inside the cage is raised to sorting order 5, above the keys at 2, and fades
        // to transparent over 0.5 s.
        foreach (Transform child in Cage.CurrentChild.transform)
        {
            ObjectSequence sequence = child.gameObject.GetComponent<ObjectSequence>();
            SpriteRenderer rend = sequence.CurrentChild.GetComponent<SpriteRenderer>();
            rend.sortingOrder = 5;
            rend.DOColor(transparent, .5f).SetEase(Ease.Linear);
        }
        yield return new WaitForSeconds(.5f);
        // The door shows child 1 only for the 0.5 s of the fade, then goes back to child 0.
        Door.setCurrentChildIndex(0);

        // Move Cage out
        StartCoroutine(MoveCageOut());
    }

    private IEnumerator MoveCageOut()
    {
        Cage.gameObject.transform.DOMoveX(CageEndPosition, 1.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(1.5f);
        fadeScreen.FadeInOut(.7f, .5f);
    }

    //When fade screen choose this
    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        // Only FADE_IN is handled. The key is restored and the next question is set up from here.
        if (state == FadeState.FADE_IN)
        {
            MoveKeyToTable();

            cageMoveInDelay = .7f;

            PutQuestion();
        }
    }

    //Do the key return to the original location
    private void MoveKeyToTable()
    {
        keyClick.position = keyClickPosition;
        keyClick.localScale = new UnityEngine.Vector3(1, 1);
    }

    //Put the Question
    private void PutQuestion()
    {
        // For example, with ToAsk = 3 the third correct answer leads here through the fade, and
        // the game ends.
        if (asked >= ToAsk)
        {
            Debug.Log("End Game Good");
            die(1);
            return;
        }
        KeyWorng.Clear();
        Cage.setCurrentChildIndex(DogNumberRandom.getRandom());
        StartCoroutine(MoveCageIn());
    }

    //Do the cage come in
    private IEnumerator MoveCageIn()
    {

        yield return new WaitForSeconds(cageMoveInDelay);
        // After the delay, the cage is snapped to the start x, tweened to 0 over 1.5 s, and only
        // then is clicking allowed again.
        Cage.gameObject.transform.position = new UnityEngine.Vector3(CageStartPosition, Cage.gameObject.transform.position.y);
        Cage.gameObject.transform.DOMoveX(0, 1.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(1.5f);
        CanClick = true;
    }
    #endregion

    #region Level Load
    //When Level as be choose
    private void LevelLoad(int LevelSelected)
    {
        // The fade screen is created here rather than in Start, so fadeScreen is set only after a
        // level is chosen.
        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
        fadeScreen.FadeEvent += new FadeScreen.FadeDeleage(doFadeScreen);
        KeyNumbers[LevelSelected].gameObject.SetActive(true);
        this.DogNumberRandom = new Randomizer(0, KeyNumbers[LevelSelected].transform.childCount - 1);
        // append the callbacks to the numbers
        foreach (Transform child in KeyNumbers[LevelSelected].transform)
        {
            child.gameObject.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(doKeyLevelClick);
            // Sorting order 2 keeps the keys below the cage pieces, which are raised to 5 while
            // they fade.
            child.GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder = 2;
        }
        currentLevel = LevelSelected;
        // Put de Question
        PutQuestion();
    }
    #endregion
}
