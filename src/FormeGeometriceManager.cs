using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Interface;
using UnityEngine.Events;

/// <summary>
/// Manager for jocul form geometrice
/// </summary>
public class FormeGeometriceManager : MainGameScript
{
    /// <summary>
    /// Life manager
    /// </summary>
    public LifeHUD Life;

    /// <summary>
    /// Sunete forme geometrice level 1
    /// </summary>
    public AudioClip[] GeometricShapesLevel1FX;

    /// <summary>
    /// Sunete forme geometrice level 2
    /// </summary>
    public AudioClip[] GeometricShapesLevel2FX;

    /// <summary>
    /// Bckground music
    /// </summary>
    public AudioClip backgroundMusicFX;

    /// <summary>
    /// The good sound fx
    /// </summary>
    public AudioClip GoodFX;

    /// <summary>
    /// The bad sound fx
    /// </summary>
    public AudioClip BadFX;
    
    /// <summary>
    /// Levels
    /// </summary>
    public Transform[] Levels;

    /// <summary>
    /// Scaling bar
    /// </summary>
    public ScalingBar Bar;

    /// <summary>
    /// Animatorul ce danseaza daca raspunsul e corect
    /// </summary>
    public Animator[] PersonDancings;

    /// <summary>
    /// Gardi dificulty selector
    /// </summary>
    public GradiDificultySelector LevelSelector;

    /// <summary>
    /// Listen Button
    /// </summary>
    public GameObject ListenButton;

    /// <summary>
    /// Star Fx
    /// </summary>
    public ParticleSystemCleaner StarFX;

    /// <summary>
    /// Number of questions per level
    /// </summary>
    public int[] ToAsk;

    /// <summary>
    /// Asked
    /// </summary>
    [ReadOnly]
    public int asked = 0;

    /// <summary>
    /// Timp maxim 
    /// </summary>
    public float[] maxTime;

    /// <summary>
    ///Random pentru a sti care forma e intereaba
    /// </summary>
    private Randomizer GeometricShapeRandom;

    /// <summary>
    /// Forma intrebata
    /// </summary>
    private Transform GeometricShapeAsked;

    /// <summary>
    /// The bad click list
    /// </summary>
    List<GameObject> ShapeBadClick = new List<GameObject>();

    /// <summary>
    /// The current level
    /// </summary>
    int CurrentLevel = 0;

    /// <summary>
    /// can you click
    /// </summary>
    bool CanClick = false;

    /// <summary>
    /// end Game
    /// </summary>
    bool endGame = false;

    /// <summary>
    /// The bar tween
    /// </summary>
    Tweener tween;

    /// <summary>
    /// The sound manager referance
    /// </summary>
    SoundManager sManager;

    /// <summary>
    /// Sound clip level 1
    /// </summary>
    SoundClip[] GeometricShapesLevel1FXClips;

    /// <summary>
    /// Sound clip level 2
    /// </summary>
    SoundClip[] GeometricShapesLevel2FXClips;

    /// <summary>
    /// Sound clip backgorund
    /// </summary>
    SoundClip backgroundMusicFXClip;

    /// <summary>
    /// The good sound clip
    /// </summary>
    SoundClip GoodFXClip;

    /// <summary>
    /// The bad sound clip
    /// </summary>
    SoundClip BadFXClip;

    /// <summary>
    /// All audio for the levels
    /// </summary>
    List<SoundClip[]> AllSoundArray;

    /// <summary>
    /// Start This Instance
    /// </summary>
    void Start()
    {
        // The sound manager is reset before registering clips, so clips from a previously loaded
        // game do not linger in it.
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        GeometricShapesLevel1FXClips = sManager.addSounds(GeometricShapesLevel1FX, "VOICE").ToArray();
        GeometricShapesLevel2FXClips = sManager.addSounds(GeometricShapesLevel2FX, "VOICE").ToArray();
        backgroundMusicFXClip = sManager.addSound(backgroundMusicFX, "BACKGROUND");
        sManager.getLayerByName("BACKGROUND").Volume = 0.6f;
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");
        AllSoundArray = new List<SoundClip[]>() { GeometricShapesLevel1FXClips, GeometricShapesLevel2FXClips };
        // No question is asked until the difficulty selector raises LevelSelcted; LoadLevel then
        // drives the whole game.
        LevelSelector.LevelSelcted += LoadLevel;
    }

    /// <summary>
    /// Click on the current object
    /// </summary>
    /// <param name="target"> The target that you clicked</param>
    /// <param name="type"> The type of the click</param>
    private void doFormaClick(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK && CanClick)
        {
            // A shape already clicked wrongly for this question is ignored, so the same mistake
            // never costs a second life.
            if (ShapeBadClick.Contains(target))
            {
                return;
            }
            // Any click that gets this far stops the timer bar, so its OnComplete cannot also take
            // a life for the same question.
            DOTween.Kill("bar");
            // The answer is right only when the clicked object is the currently shown child of the
            // asked shape's ObjectSequence.
            if (target == GeometricShapeAsked.GetComponent<ObjectSequence>().CurrentChild)
            {
                CanClick = false;
                sManager.Play(GoodFXClip);
                // Stops a pending replay from an earlier wrong click, and the prompt's pending bar
                // start, so neither starts the timer after a correct answer.
                StopCoroutine("BadClick");
                StopCoroutine("GeometricShapeAudio");
                Debug.Log("Good");
                PersonsAnim("dancing");
                if(!sManager.IsPlaying(backgroundMusicFXClip))
                {
                    sManager.Play(backgroundMusicFXClip);
                }
                // The next question is asked only when the star effect finishes, so clicks stay
                // disabled until then.
                Instantiate(StarFX, target.transform.position, Quaternion.identity).ParticleSystemDone += PutQuestion;
            }
            else
            {
                ShapeBadClick.Add(target);
                // The end-game check runs before BadClick starts, so no replay or timer restart
                // happens once lives reach zero.
                if (Life.decreaseLifes() <= 0)
                {
                    CanClick = false;
                    Debug.Log("End Game Bad");
                    // endGame guards die so that a late timer or click cannot end the game a
                    // second time.
                    if (!endGame)
                    {
                        die(0);
                        endGame = true;
                    }                
                    return;
                }
                StartCoroutine("BadClick");
            }
        }
    }

    /// <summary>
    /// Bad click
    /// </summary>
    /// <returns> time to wait for sound finish</returns>
    IEnumerator BadClick()
    {
        sManager.StopAll();
        sManager.Play(BadFXClip);
        PersonsAnim("bad");
        yield return new WaitForSeconds(BadFXClip.Length);
        doListenClick(null,EduUtils.Events.MouseEventType.CLICK);
        uint tempIndexAudio = GeometricShapeAsked.GetComponent<ObjectSequence>().CurrentChildIndex;
        Bar.precentage = 100;
        // Waits for the prompt clip minus half a second, so the timer starts just before the
        // spoken prompt ends.
        yield return new WaitForSeconds(AllSoundArray[CurrentLevel][tempIndexAudio].Length - 0.5f);
        // DoBarrPrecentage does nothing if a "bar" tween still exists, so a running timer is never
        // doubled.
        DoBarrPrecentage();
        yield return new WaitForSeconds(2.5f);
        PersonsAnim("idle");
    }
    
    /// <summary>
    /// The person animation
    /// </summary>
    /// <param name="state"> The animation state</param>
    private void PersonsAnim(string state)
    {
        foreach (Animator i in PersonDancings)
        {
            // Each animator needs a state named after its own GameObject plus the suffix, for
            // example "Girl_dancing".
            i.Play(i.name + "_" + state);
        }
    }

    /// <summary>
    /// Put question to the next object
    /// </summary>
    /// <param name="target"> The target that you clicked</param>
    private void PutQuestion(ParticleSystemEvent target = null)
    {
        // asked is incremented before the check, so the level ends on the call after ToAsk
        // questions have been answered, not on the ToAsk-th answer.
        asked++;
        if (asked > ToAsk[CurrentLevel])
        {
            Debug.Log("End Game Good");
            if (!endGame)
            {
                die(1);
                endGame = true;
            }
            return;
        }
        // The index picks a child of the level root, which is one whole shape group, not a single
        // shape variant.
        int index = GeometricShapeRandom.getRandom(false);
        GeometricShapeAsked = Levels[CurrentLevel].GetChild(index);
        // Wrong-click memory is per question and is cleared whenever a new shape is asked.
        ShapeBadClick.Clear();
        StartCoroutine("GeometricShapeAudio");
    }

    /// <summary>
    /// Play random audio for a gometric shape
    /// </summary>
    /// <returns> time to wait for sound finish</returns>
    IEnumerator GeometricShapeAudio()
    {
        Debug.Log("audio");
        uint tempIndexAudio = GeometricShapeAsked.GetComponent<ObjectSequence>().CurrentChildIndex;
        Debug.Log(GeometricShapeAsked.GetComponent<ObjectSequence>().CurrentChild.name);
        // Clicks are enabled before doListenClick is called, because that method does nothing
        // while CanClick is false.
        CanClick = true;
        doListenClick(null, EduUtils.Events.MouseEventType.CLICK);
        Bar.precentage = 100f;
        yield return new WaitForSeconds(AllSoundArray[CurrentLevel][tempIndexAudio].Length - 0.5f);
        // The extra end-of-frame wait lets DOTween finish killing the old "bar" tween before a new
        // one is checked for.
        yield return new WaitForEndOfFrame();
        DoBarrPrecentage();
    }

    /// <summary>
    /// Load level in the game
    /// </summary>
    /// <param name="LevelSelected">The selected level</param>
    void LoadLevel(int LevelSelected)
    {
        Levels[LevelSelected].gameObject.SetActive(true);
        if (LevelSelected == 0)
        {
            // On level 0 this temporary randomizer draws one variant index per shape group and is
            // replaced again further down.
            GeometricShapeRandom = new Randomizer(Levels[LevelSelected].GetChild(0).GetComponent<ObjectSequence>().children, false);
        }
        foreach (Transform curent in Levels[LevelSelected])
        {
            if (LevelSelected == 0)
            {
                int rand = GeometricShapeRandom.getRandom(false);
                // Variants come in pairs (0-1, 2-3, ...); blocking the partner of the drawn index
                // keeps two groups from showing the same pair. Example: drawing 4 blocks 5, and
                // drawing 5 blocks 4.
                GeometricShapeRandom.randomRule.addBlock(rand % 2 == 0 ? rand + 1 : rand - 1);
                curent.GetComponent<ObjectSequence>().setCurrentChildIndex(rand);
            }
            // Only the child visible at load time gets a click handler, so a later change of
            // CurrentChild leaves the new child unclickable.
            curent.GetComponent<ObjectSequence>().CurrentChild.AddComponent<MouseEventSystem>().MouseEvent += doFormaClick;
        }
        // Asked shapes are drawn from child indices 0 to childCount-1.
        GeometricShapeRandom = new Randomizer(0, Levels[LevelSelected].childCount - 1, false);
        CurrentLevel = LevelSelected;
        ListenButton.AddComponent<MouseEventSystem>().MouseEvent += doListenClick;
        PutQuestion();
    }

    /// <summary>
    /// Listen again for a click
    /// </summary>
    /// <param name="target"> The target that you clicked</param>
    /// <param name="type"> The type of the click</param>
    private void doListenClick(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK && CanClick)
        {
            uint tempIndex = GeometricShapeAsked.GetComponent<ObjectSequence>().CurrentChildIndex;
            // A replay is skipped while the same prompt is still playing, so one prompt never
            // overlaps itself.
            if (!sManager.IsPlaying(AllSoundArray[CurrentLevel][tempIndex]))
            {
                // Background music is lowered while the prompt plays and set back to 0.6 in
                // goodSoundFinish.
                sManager.getLayerByName("BACKGROUND").Volume = 0.125f;
                sManager.Play(AllSoundArray[CurrentLevel][tempIndex]).SoundComplete += goodSoundFinish;
            }
        }
    }

    /// <summary>
    /// Good sound finish play another sound
    /// </summary>
    /// <param name="sound"> target sound</param>
    private void goodSoundFinish(AudibleSound sound = null)
    {
        sManager.getLayerByName("BACKGROUND").Volume = 0.6f;
    }

    /// <summary>
    /// SetBarProcentage
    /// </summary>
    /// <param name="v">The new bar percentage</param>
    private void SetBarProcentage(float v)
    {
        Bar.precentage = v;
    }

    /// <summary>
    /// Get barr  procentage
    /// </summary>
    /// <returns>The bar percentage</returns>
    private float GetBarPrecentage()
    {
        return Bar.precentage;
    }

    /// <summary>
    /// Check the bar
    /// </summary>
    private void CheckBar()
    {
        // Runs when the timer reaches zero and counts as a wrong answer: a life is lost and the
        // prompt is replayed.
        if (Life.decreaseLifes() <= 0)
        {
            CanClick = false;
            Debug.Log("End Game Bad");
            if (!endGame)
            {
                die(0);
                endGame = true;
            }
            return;
        }
        StartCoroutine( "BadClick");
    }
    
    /// <summary>
    /// Timer for click
    /// </summary>
    private void DoBarrPrecentage()
    {
        // The tween takes the bar from its current value to 0 over maxTime for the level, so the
        // bar must be set to 100 beforehand for a full countdown.
        if (DOTween.TweensById("bar") == null)
            DOTween.To(GetBarPrecentage, SetBarProcentage, 0, maxTime[CurrentLevel]).SetEase(Ease.Linear).OnComplete(CheckBar).SetId("bar");
    }
}
