using UnityEngine;
using EduUtils.Events;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;

/// <summary>
/// Manager for butoane
/// </summary>
public class ButtoneCuLitereManager : MainGameScript
{
    /// <summary>
    /// Life manager
    /// </summary>
    public LifeHUD Life;

    /// <summary>
    /// The good sound fx
    /// </summary>
    public AudioClip GoodFX;

    /// <summary>
    /// The bad sound fx
    /// </summary>
    public AudioClip BadFX;

    /// <summary>
    /// The buttone position for multiple lines
    /// </summary>
    public Transform[] ButtonsPosition;

    /// <summary>
    /// The button set template
    /// </summary>
    public Transform SetButtonsPosition;

    /// <summary>
    /// The button prefab
    /// </summary>
    public Transform ButtonPrefab;

    /// <summary>
    /// The looping backgrounds
    /// </summary>
    public Transform[] Backgrounds;
    /// <summary>
    /// The star particle fx
    /// </summary>
    public ParticleSystem StarFX;
    /// <summary>
    /// The number of columns to ask
    /// </summary>
    public int ToAsk;

    /// <summary>
    /// Asked
    /// </summary>
    [ReadOnly()]
    public int asked = 0;

    /// <summary>
    /// The columns reached End
    /// </summary>
    [ReadOnly()]
    public int ColReachEnd = 0;

    /// <summary>
    /// Timp cat se muta pe verticala in sus
    /// </summary>
    public float ColSecondToMove;

    /// <summary>
    /// Timpul de spawn
    /// </summary>
    public float ColTimeToSpwan;

    /// <summary>
    /// Randomizer pentru butoanele bune
    /// </summary>
    private Randomizer ButtonGoodRandom;

    /// <summary>
    /// Time calculator for the movement
    /// </summary>
    private TimeCalculator MoveGoodCol;

    /// <summary>
    /// The column created
    /// </summary>
    List<Transform> SetButtonsList = new List<Transform>();

    /// <summary>
    /// Index for calc set buttons
    /// </summary>
    int index = 0;

    /// <summary>
    /// Check if is lost or won
    /// </summary>
    bool IsDieActive = false;

    /// <summary>
    /// The bad click list
    /// </summary>
    List<GameObject> ClickBad = new List<GameObject>();

    /// <summary>
    /// can you click
    /// </summary>
    bool CanClick = true;

    /// <summary>
    /// The sound manager referance
    /// </summary>
    private SoundManager sManager;

    /// <summary>
    /// The sound clip GoodFXClip
    /// </summary>
    private SoundClip GoodFXClip;

    /// <summary>
    /// The sound clip BadFXClip
    /// </summary>
    private SoundClip BadFXClip;
    
    /// <summary>
    /// Start this instance elements
    /// </summary>
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");

        // MoveGoodCol gives the duration for a given distance at a speed set by 24 units over
        // ColSecondToMove.
        MoveGoodCol = new TimeCalculator(24, ColSecondToMove);
        // Correct letters come from sequence children 0 to 16 and wrong ones from 17 to 37;
        // doButtonClick depends on this split at 17.
        ButtonGoodRandom = new Randomizer(0, 16, false);
        // A new column is created right away and then every ColTimeToSpwan seconds, until ToAsk
        // columns exist.
        InvokeRepeating("CreateSetButtons", 0, ColTimeToSpwan);
        MoveBackground();
    }

    /// <summary>
    /// Create the buttons
    /// </summary>
    private void CreateSetButtons()
    {
        // Random.Range with ints excludes the upper bound, so the good button index is 0, 1 or 2
        // and there must be at least three button positions.
        int ButtonElementGood = Random.Range(0, 3);
        Transform ClonaSet = Instantiate(SetButtonsPosition, SetButtonsPosition.position, Quaternion.identity);

        foreach (Transform curent in ButtonsPosition)
        {
            Transform temp1 = Instantiate(ButtonPrefab, curent.position, Quaternion.identity);
            temp1.SetParent(ClonaSet);
        }

        SetButtonsList.Add(ClonaSet);
        // index equals the list count before Add, so this item is always the column just added.
        Transform SetButoaneClone = SetButtonsList[index];
        Randomizer ButtonRandom = new Randomizer(17, 37, false);
        foreach (Transform element in SetButoaneClone)
        {
            element.gameObject.AddComponent<MouseEventSystem>().MouseEvent += doButtonClick;
            // Every button first gets a wrong letter; the randomizer is new for each column, so
            // letters repeat only across columns.
            element.GetChild(3).GetComponent<ObjectSequence>().setCurrentChildIndex(ButtonRandom.getRandom(false));
        }
        // One button is overwritten with a correct letter, so each column has exactly one correct
        // button.
        SetButoaneClone.GetChild(ButtonElementGood).GetChild(3).GetComponent<ObjectSequence>().setCurrentChildIndex(ButtonGoodRandom.getRandom(false));
        SetButoaneClone.DOMoveX(-12, ColSecondToMove).SetEase(Ease.Linear).OnComplete(() => {
            VerifyButton(SetButoaneClone, ButtonElementGood);
            VerifyLevel();
        });
        index++;
        asked++;
        // Spawning stops after ToAsk columns; winning is decided separately, when the ToAsk-th
        // column reaches the end.
        if (asked >= ToAsk)
        {
            CancelInvoke();
        }
    }

    /// <summary>
    /// Verify the set columns
    /// </summary>
    /// <param name="Buttons">The button set</param>
    /// <param name="ButtonElementGood">The index of the good button</param>
    private void VerifyButton(Transform Buttons, int ButtonElementGood)
    {
        // A column counts as good only if its correct button was switched to state 2, which a good
        // click does.
        if (Buttons.GetChild(ButtonElementGood).GetComponent<ObjectSequence>().CurrentChildIndex != 2)
        {
            Destroy(Buttons.gameObject);
            // After the game ends, missed columns are destroyed but cost no lives and are not
            // counted.
            if (IsDieActive)
            {
                return;
            }
            if (Life.decreaseLifes() <= 0)
            {
                CanClick = false;
                Debug.Log("End Game Bad");
                CancelInvoke();
                if (!IsDieActive)
                {
                    IsDieActive = true;
                    die(0);
                }
                // Returning here leaves ColReachEnd unchanged, so VerifyLevel cannot also declare
                // a win.
                return;
            }
        }
        else
        {
            Destroy(Buttons.gameObject);
            Debug.Log("Col Good");
        }
        ColReachEnd++;
    }

    /// <summary>
    /// Verify the level if its finish you won
    /// </summary>
    private void VerifyLevel()
    {
        if (ColReachEnd >= ToAsk)
        {
            CanClick = false;
            Debug.Log("End Game Good");
            if (!IsDieActive)
            {
                IsDieActive = true;
                die(1);
            }
        }
    }

    /// <summary>
    /// on click
    /// </summary>
    /// <param name="target">The clicked button</param>
    /// <param name="type">The mouse event type</param>
    void doButtonClick(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK && CanClick)
        {
            if (ClickBad.Contains(target))
            {
                return;
            }
            // Letter indexes below 17 are the correct ones, matching ButtonGoodRandom's range of 0
            // to 16.
            if (target.transform.GetChild(3).GetComponent<ObjectSequence>().CurrentChildIndex < 17)
            {
                CanClick = false;
                Instantiate(StarFX, target.transform.position, Quaternion.identity);
                // State 2 marks the button as found, which VerifyButton checks when the column
                // leaves the screen.
                target.GetComponent<ObjectSequence>().setCurrentChildIndex(2);
                sManager.Play(GoodFXClip);
                Debug.Log("Good");
                CanClick = true;
            }
            else
            {
                ClickBad.Add(target);
                sManager.Play(BadFXClip);
                Debug.Log("Bad");
                // After the game ends, wrong clicks still play the sound but cost no lives.
                if (IsDieActive)
                {
                    return;
                }
                if (Life.decreaseLifes() <= 0)
                {
                    CanClick = false;
                    Debug.Log("End Game Bad");
                    CancelInvoke();
                    if (!IsDieActive)
                    {
                        IsDieActive = true;
                        die(0);
                    }
                }
            }
        }       
    }

    /// <summary>
    /// Move functanile for the loop bg
    /// </summary>
    private void MoveBackground()
    {
        // Both backgrounds move at one speed; the duration for the first one's leg to -19.17 is
        // reused for every leg.
        float duration = MoveGoodCol.calcTime(Backgrounds[0].position, new Vector3(-19.17f, 0, 0 ));
        Debug.Log(duration);
        Backgrounds[0].DOMoveX(-19.17f, duration).SetEase(Ease.Linear).OnComplete(() => {
            // The first background jumps to +19.17 after leaving, behind the second one, and
            // slides back to 0.
            Backgrounds[0].position = new Vector3(19.17f, 0, 0);
            Backgrounds[0].DOMoveX(0, duration).SetEase(Ease.Linear);
        });
        Backgrounds[1].DOMoveX(0, duration).SetEase(Ease.Linear).OnComplete(()=> {
            Backgrounds[1].DOMoveX(-19.17f, duration).SetEase(Ease.Linear).OnComplete(() => {
                Backgrounds[1].position = new Vector3(19.17f, 0, 0);
                // The loop continues only through the second background's chain, which calls
                // MoveBackground again after its reset.
                MoveBackground();
            });
        });
    }
}
