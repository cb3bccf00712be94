/*
 * Runs a timed click game. A coroutine launches button sets that fly linearly from
 * buttonSpawnLocation to buttonEndLocation, each showing one correct symbol index (below 17) and
 * two wrong ones in shuffled order. The first correct click on a set scores it. Each wrong button
 * costs a life once, and a set that finishes its flight unscored costs a life and is destroyed.
 * Reaching toAsk scored sets, or running out of lives, calls stopGame, which halts spawning and
 * freezes the flying sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.Common;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Events;

public class ClickTheLetterGame : MainGameScript
{

    public Transform buttonSpawnLocation,buttonEndLocation;
    /// <summary>
    /// Used as the flight duration in seconds, not as a speed.
    /// </summary>
    public float buttonFlySpeed = 10;
   //How many buttons are on screen at once
    public int buttonSetsOnScreen = 4;
    [ReadOnly]
    public int correctClicks;
    //Total buttons that need to be clicked
    public int toAsk = 12;

    public LifeHUD Life;
    private List<ObjectSequence> badClicks = new List<ObjectSequence>();


    public AudioClip GoodFX, BadFX;
    private SoundManager sManager;
    private SoundClip GoodFXClip, BadFXClip;

    public AlarmButtonSet buttonSetPrefab;
    public ParticleSystemCleaner goodEffectPrefab;

    bool canClick = true;
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");

        StartCoroutine(doButtonSpawn());
    }

    IEnumerator doButtonSpawn()
    {
        // Good draws start at 0 and bad ones at 17, the same boundary elementClick tests against.
        Randomizer goodRandom = new Randomizer(0, 16, false);
        Randomizer badRandom = Randomizer.CreateRandomizer<SemiRandom>(17, 37, false);


        while (canClick)
        {
            var tempSet = Instantiate(buttonSetPrefab);
            tempSet.transform.position = buttonSpawnLocation.position;
            tempSet.transform.DOMove(buttonEndLocation.position, buttonFlySpeed).SetEase(Ease.Linear).OnComplete(() => {
                buttonSetDone(tempSet);
            });

            int[] answers = { goodRandom.getRandom(false), badRandom.getRandom(false), badRandom.getRandom(false) };
            ArrayUtils.randomize(ref answers);

           
            for (int i = 0; i < tempSet.elements.Length; i++)
            {
                tempSet.elements[i].setCurrentChildIndex(answers[i]);


                tempSet.buttons[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += elementClick;
            }

            // Spacing launches by flight time over buttonSetsOnScreen keeps about that many sets
            // in the air: 10 / 4 gives a new set every 2.5 seconds.
            yield return new WaitForSeconds(buttonFlySpeed / buttonSetsOnScreen);
        }
    }

    private void elementClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {

            AlarmButtonSet tempSet = target.gameObject.GetComponentInParent<AlarmButtonSet>();
            // Finds which button of its set was clicked, so the element at the same index can be
            // checked.
            int index = System.Array.IndexOf(tempSet.buttons, target);

            if (tempSet.elements[index].CurrentChildIndex < 17)
            {

                // clickedGood lets only the first correct click per set count, and it also spares
                // the set the life loss in buttonSetDone.
                if (tempSet.clickedGood == false)
                {
                    Debug.Log("good click");
                    GoodFXClip.Play();
                    tempSet.clickedGood = true;
                    tempSet.buttons[index].setCurrentChildIndex(2);

                    correctClicks++;
                    if (correctClicks >= toAsk)
                    {
                        // The win waits for this effect to finish. stopGame runs now so that no
                        // more sets spawn or cost lives in the meantime.
                        var ps = Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                        ps.ParticleSystemDone += checkIfEndGameGood;
                        stopGame();
                    }
                    else
                    {
                        Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                    }
                }

            }
            else if (badClicks.Contains(target) == false)
            {
                // badClicks remembers each wrong button, so clicking it again costs no further
                // life.
                badClicks.Add(target);
                takeLife();
                BadFXClip.Play();
            }

        }

    }

    void checkIfEndGameGood(ParticleSystemEvent target)
    {
        if (correctClicks >= toAsk)
        {
            canClick = false;
            Debug.Log("end game good");
            die(1);
        }
    }

    void buttonSetDone(AlarmButtonSet set)
    {
        if (set.clickedGood == false)
        {
            BadFXClip.Play();
            Debug.Log("bad exit");
            takeLife();
        }
        Destroy(set.gameObject);
    }

    void stopGame()
    {
        canClick = false;
        var buttonSets = FindObjectsOfType<AlarmButtonSet>();
        foreach (var set in buttonSets)
        {
            // DOKill without completing skips OnComplete, so frozen sets never reach
            // buttonSetDone.
            set.transform.DOKill();
        }
        DOTween.Kill("BG_TWEEN");
    }

    void takeLife()
    {
        // The return value is treated as the lives left, and zero or below ends the game as lost.
        if (Life.decreaseLifes() <= 0)
        {
            Debug.Log("end game bad!");
            stopGame();
            die(0);
        }
    }
}
