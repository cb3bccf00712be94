/*
 * Runs a balloon-popping round. A coroutine spawns balloon prefabs at random, non-overlapping
 * spots inside the topLeft/bottomRight rectangle until maxBalonsOnScene are alive. Each balloon's
 * second child holds an ObjectSequence whose index 1 marks a sad face. Clicking a sad balloon
 * removes it from balons, destroys it and spends one from maxSadBalons, while clicking any other
 * balloon does nothing. The balons list is the state that spawning, overlap checks and end checks
 * all read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.Interface;
using EduUtils.Sound;

public class BalonsPunchGame : MainGameScript
{

    public AudioClip goodFX;
    private SoundManager sManager;
    private SoundClip goodFXClip;
    public ParticleSystemCleaner punchFX;
    public Transform balonPrefab;
    public Transform topLeft;
    public Transform bottomRight;
    public float minimumRange;
    public float delay;
    public int maxBalons;
    public int maxBalonsOnScene;
    public int maxSadBalons;

    public List<Transform> balons = new List<Transform>();

    public bool canClick = true;
    /// <summary>
    /// Gives 0 or 1 for a new balloon's face once a sad balloon is already on screen.
    /// </summary>
    Randomizer faceRnd = Randomizer.CreateRandomizer<SemiRandom>(0, 1, false); //0 inveselit, 1 suparat

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");

        StartCoroutine(doSpawn());
    }


    public IEnumerator doSpawn()
    {

        while (true)
        {
            // Balloons enter the list only here and leave it only on a sad click, so the scene
            // fills to maxBalonsOnScene and then waits.
            if (balons.Count < maxBalonsOnScene)
            {
                Transform tempBalon = Instantiate(balonPrefab, GetRandomPosition(), Quaternion.identity);

                for (int i = 0; i < tempBalon.transform.childCount; i++)
                {
                    tempBalon.transform.GetChild(i).DOScale(1, 0.3f);
                }

                ObjectSequence faceSequence = tempBalon.GetChild(1).GetComponent<ObjectSequence>();
                balons.Add(tempBalon);
                if (maxSadBalons > 0)
                {
                    // While sad quota remains, a sad face is forced whenever none is listed, so
                    // the player always has a target. Otherwise faceRnd picks the face.
                    faceSequence.setCurrentChildIndex((HasSadBallons() == false) ? 1 : faceRnd.getRandom(false));
                }
                else
                {
                    // Once the quota is spent, every new balloon is happy, so the sad ones left
                    // are the last targets.
                    faceSequence.setCurrentChildIndex(0);
                }
              
                tempBalon.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += BallClickEvent;
            }

            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Scans the listed faces for index 1. With no quota left it returns true without scanning.
    /// </summary>
    bool HasSadBallons()
    {
        if (maxSadBalons > 0)
        {
            for (int i = 0; i < balons.Count; i++)
            {
                ObjectSequence faceSequence = balons[i].transform.GetChild(1).GetComponent<ObjectSequence>();

                if (faceSequence.CurrentChildIndex == 1)
                {
                    return true;
                }
            }
            return false;
        }
        return true;

    }

    void BallClickEvent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            ObjectSequence faceSequence = target.transform.GetChild(1).GetComponent<ObjectSequence>();

            if (faceSequence.CurrentChildIndex == 1)
            {

                // Destroy takes effect at the end of the frame, so target's position is still
                // usable for the punch effect below.
                balons.Remove(target.transform);
                Destroy(target.gameObject);
                maxSadBalons -= 1;

                // Worked case: with maxSadBalons at 1 and one sad balloon on screen, the click
                // makes it 0 and the scan finds no sad faces, so the round is won without the
                // punch effect.
                if (StillHaveSadBallons() == false)
                {
                    if (!this.gameIsDead)
                    {
                        canClick = false;
                        Debug.Log("END GAME GOOD!");
                        die(1);
                    }               
                    return;
                }

                Instantiate(punchFX, target.transform.position, Quaternion.identity);
                goodFXClip.Play();
                // Each sad pop with quota left allows one more balloon. With maxBalonsOnScene and
                // maxBalons both 5 the test still passes, so the limit can reach 6.
                if (maxSadBalons > 0 && maxBalonsOnScene <= maxBalons)
                {
                    maxBalonsOnScene += 1;

                }
            }
        }
    }



    /// <summary>
    /// Guard opposite to HasSadBallons: while quota remains it returns true outright, and only at
    /// zero or below does it look for sad faces still on screen.
    /// </summary>
    bool StillHaveSadBallons()
    {
        if (maxSadBalons <= 0)
        {
            for (int i = 0; i < balons.Count; i++)
            {
                ObjectSequence faceSequence = balons[i].transform.GetChild(1).GetComponent<ObjectSequence>();

                if (faceSequence.CurrentChildIndex == 1)
                {
                    return true;
                }
            }
            return false;
        }
        return true;

    }

    /// <summary>
    /// Draws uniform points in the rectangle and retries with no attempt limit until one is farther
    /// than minimumRange from every listed balloon; exactly minimumRange counts as overlap.
    /// </summary>
    Vector3 GetRandomPosition()
    {
        Vector3 point = Vector3.zero;
        bool foundPoint = false;
        while (foundPoint == false)
        {
            float x = Random.Range(topLeft.position.x, bottomRight.position.x);
            float y = Random.Range(bottomRight.position.y, topLeft.position.y);
            point = new Vector3(x, y, 0);

            if (hasOverlap(point) == false)
            {
                foundPoint = true;
            }
        }
        return point;
    }

    bool hasOverlap(Vector3 point)
    {
        foreach (var p in balons)
        {
            float pDist = Vector3.Distance(point, p.position);
            if (pDist <= minimumRange)
            {
                return true;
            }
        }
        return false;
    }



}
