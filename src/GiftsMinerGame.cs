/*
 * Runs a claw-crane level game. Each level activates levelIndex + 2 kids and spawns one toy per
 * kid plus two or three fruits, with a gift box added from the second level on, then starts a
 * countdown bar. A tap pauses the CRANE tween and drives the crane to moveTarget. Its trigger
 * either hits a wall and returns empty, or grabs an object and hands it to CheckForGiftAndReset.
 * Fruits refill the bar, toys and gift contents go to kids in kidIndex order, and serving every
 * active kid fades into the next level. Each emptied bar costs a life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;

public class GiftsMinerGame : MainGameScript
{
    public LifeHUD lifeHud;

    public AudioClip goodFX, badFX, clickFX;
    public Transform Crane;
    public Transform moveTarget;
    public Transform ClawCenterPoint;
    public Transform tapScreen;
    public ParticleSystemCleaner starsFX;
    public ObjectSequence[] Kids;
    public ObjectSequence GiftsSequence, ToysSequence, fruitsSequence;

    public SpriteRenderer fadeScreen;
    public ScalingBar bar;

    public Transform topLeft;
    public Transform bottomRight;
    public Transform[] Claws;

    /// <summary>
    /// Sets both the starting level and the number of kids, as activedKids = levelIndex + 2.
    /// EffectDone raises it after each cleared level.
    /// </summary>
    [Range(0,4)]
    public int levelIndex;
    public float minimumRange;
    public float maxTimePerRound;
    public float increasePrecentageIndex;
    
    //PRIVATE
    private int activedKids;
    /// <summary>
    /// Next kid to receive a toy. It reaches activedKids once the level is served.
    /// </summary>
    private int kidIndex = 0;
    private Vector3 craneInitPosition;
    private Tween craneTween;
    /// <summary>
    /// Root transforms of everything spawned this level, used for overlap checks and cleanup.
    /// </summary>
    private List<Transform> SpawnedGifts;

    private SoundManager sManager;
    private SoundClip goodFXClip, badFXClip, clickFXClip;
    private Tweener barTween;

    public bool canClick = true;
    
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        // Takes the first tween registered under the id CRANE, so one must exist when Start runs.
        craneTween = DOTween.TweensById("CRANE")[0];
        craneInitPosition = Crane.transform.position;


        Crane.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += GiftEntered;

        tapScreen.gameObject.AddComponent<MouseEventSystem>().MouseEvent += ScreenTouchEvent;

        fadeScreen.gameObject.SetActive(true);
        SetLevelValues();

    }

    void decreaseBarPrecentage()
    {
        if (barTween != null) { barTween.Kill(); }
        // Restarting from 100 gives each round the full maxTimePerRound.
        this.bar.precentage = 100;

        barTween = DOTween.To(this.getBarPrecentage, (float v) => { this.setBarPrecentage(v); }, 0, this.maxTimePerRound).SetEase(Ease.Linear).OnComplete(CheckBarPrecentage);
    }

    private float getBarPrecentage()
    {
        return this.bar.precentage;
    }
    private void setBarPrecentage(float v)
    {
        this.bar.precentage = v;
    }

    void CheckBarPrecentage()
    {
        // The countdown restarts before the life check, so it keeps cycling until the game is
        // lost.
        decreaseBarPrecentage();

        if (this.lifeHud.decreaseLifes() <= 0)
        {
            if (!this.gameIsDead)
            {
                DOTween.KillAll();
                Debug.Log("END GAME BAD!");
                die(0);
            }
            return;
        }
        badFXClip.Play();

    }

    void SetLevelValues()
    {
        this.setBarPrecentage(100);
        SpawnedGifts = new List<Transform>();
        // Two kids play at levelIndex 0 and six at 4, so Kids needs enough entries for the highest
        // level reached.
        activedKids = (levelIndex + 2);

        // The child count of Kids[0] sets the variant range for every kid.
        Randomizer kidSetRandomizer = new Randomizer(Kids[0].children, false);

        for (int i = 0; i < activedKids; i++)
        {
            Kids[i].gameObject.SetActive(true);
            Kids[i].setCurrentChildIndex(kidSetRandomizer.getRandom(false));

            var sequence = Kids[i].GetCurrentSavedComponent<ObjectSequence>();
            // Each kid's inner sequence starts at 0; CheckForGiftAndReset switches it to 1 when
            // that kid is sent a toy.
            sequence.setCurrentChildIndex(0);
        }

        // Objects spawn only after the fade-out finishes.
        fadeScreen.DOFade(0, 0.6f).OnComplete(SpawnGifts);
      
        
    }

    void SpawnGifts()
    {
     
        Randomizer tRandomizer = new Randomizer(ToysSequence.children, false);
        Randomizer gRandomizer = new Randomizer(GiftsSequence.children, false);
        Randomizer fRandomizer = new Randomizer(fruitsSequence.children, false);
        // Integer Random.Range excludes its upper bound, so this gives 2 or 3 fruits.
        int fruitCount = Random.Range(2, 4);

        if (levelIndex > 0)
        {
            spawnCurrentObject(GiftsSequence, gRandomizer);
        }


        for (int i = 0; i < (activedKids + fruitCount); i++)
        {
            if (i < activedKids)
            {
                spawnCurrentObject(ToysSequence, tRandomizer);
            }
            else
            {
                spawnCurrentObject(fruitsSequence, fRandomizer);
            }
        }

        StartCoroutine(DoGiftsApearAnim());
    }

    void spawnCurrentObject(ObjectSequence currentObjectSequence, Randomizer objectRandomizer)
    {
        ObjectSequence toys = Instantiate(currentObjectSequence, GetRandomPosition(), Quaternion.identity);
        toys.setCurrentChildIndex(objectRandomizer.getRandom(false));

        this.SpawnedGifts.Add(toys.transform);

    }

    IEnumerator DoGiftsApearAnim()
    {
        yield return new WaitForSeconds(0.3f);

        // Objects appear 0.2 s apart. Level 0 with three fruits shows five objects over about 1.3
        // s, and only then do the countdown and taps start.
        for (int i = 0; i < SpawnedGifts.Count; i++)
        {
            SpawnedGifts[i].transform.DOScale(1, 0.2f).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.2f);
        }

        decreaseBarPrecentage();
        canClick = true;
    }




    void ScreenTouchEvent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            clickFXClip.Play();
            // Blocks further taps until the grab resolves. CheckForGiftAndReset or EffectDone
            // re-enables them.
            canClick = false;


            craneTween.TogglePause();
            Crane.transform.DOMove(moveTarget.position, 3);

        }
    }

    void GiftEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        // A wall hit disables the crane trigger and stops its movement, then sends it back with
        // nothing caught.
        if (other.name.Contains("wall"))
        {
            Transform tTransform = eventTarget.transform;
            tTransform.GetComponent<BoxCollider2D>().enabled = false;
            tTransform.DOKill();

            CheckForGiftAndReset(null);
        }
        // Disabling both colliders keeps one grab from firing the trigger again.
        if (other.CompareTag("gift") || other.CompareTag("fruit"))
        {

            Transform tTransform = eventTarget.transform;
            tTransform.GetComponent<BoxCollider2D>().enabled = false;
            other.GetComponent<PolygonCollider2D>().enabled = false;

            var target = other.transform;
            StartCoroutine(ClawsAnim(target));

        }

    }

 

    IEnumerator ClawsAnim(Transform target)
    {
        for (int i = 0; i < Claws.Length; i++)
        {
            // The first claw turns to -40 degrees and every other claw to +40.
            Claws[i].DOLocalRotate(new Vector3(0, 0, ((i == 0) ? -40 : 40)), 0.5f);
        }

        yield return new WaitForSeconds(0.09f);
        // Stops the crane 0.09 s after contact, while the claws are still turning.
        Crane.transform.DOKill();
        yield return new WaitForSeconds(0.6f);

        for (int i = 0; i < Claws.Length; i++)
        {
            Claws[i].DOLocalRotate(Vector3.zero, 0.5f);
        }

        // The collider sits on a child of the spawned object, so its parent is what gets carried
        // to the claw center.
        target.transform.parent.SetParent(ClawCenterPoint);
        target.transform.parent.DOLocalMove(Vector3.zero, 0.4f);

        yield return new WaitForSeconds(0.2f);

        CheckForGiftAndReset(target);

    }

    void CheckForGiftAndReset(Transform target)
    {

        // The crane trigger is turned back on only after the return trip, so nothing is grabbed on
        // the way back.
        Crane.transform.DOMove(craneInitPosition, 0.5f).OnComplete(() =>
        {
            Crane.transform.GetComponent<BoxCollider2D>().enabled = true;
            if (target != null)
            {
                //Daca obiectul e o fructa...
                if (target.tag == "fruit")
                {

                    Destroy(target.transform.parent.gameObject);
                    this.canClick = true;
                    this.craneTween.TogglePause();
                    this.barTween.Kill();
                    // Refills by increasePrecentageIndex and scales the duration to keep the drain
                    // rate. With maxTimePerRound 20, a bar of 40 + 20 = 60 lasts 12 s, i.e. 5
                    // points per second, as with a full bar.
                    this.setBarPrecentage(this.bar.precentage + this.increasePrecentageIndex);
                    this.barTween = DOTween.To(this.getBarPrecentage, (float v) => { this.setBarPrecentage(v); }, 0, this.maxTimePerRound * (this.bar.precentage/100)).SetEase(Ease.Linear).OnComplete(CheckBarPrecentage);
             
                    // A fruit ends here with taps and the crane tween resumed at once, while toy
                    // catches wait for EffectDone.
                    return;
                }



                var starsEffect = Instantiate(starsFX, target.position, Quaternion.identity);
                starsEffect.ParticleSystemDone += EffectDone;
                goodFXClip.Play();
                Transform[] toysDropped;
                // An object whose name contains cadou is a gift box: it is destroyed and replaced
                // by toys from getGiftCount.
                if (target.name.Contains("cadou"))
                {
                    Destroy(target.transform.parent.gameObject);
                    toysDropped = getGiftCount(target);
                }
                else
                {
                    toysDropped = new Transform[] { target };
                }
                float distToKid = 0.5f;

                for (int i = 0; i < toysDropped.Length; i++)
                {
                    var toyTransform = toysDropped[i];
                    toyTransform.transform.localScale = Vector3.one;

                    ObjectSequence kidSequence = Kids[kidIndex].GetCurrentSavedComponent<ObjectSequence>();
                    kidSequence.setCurrentChildIndex(1);

                    // Toys leave 0.5 s apart, each to the next kid, and are destroyed on arrival.
                    toyTransform.transform.DOMove(Kids[kidIndex].transform.position, 1).SetDelay(distToKid * i).OnComplete(() => { Destroy(toyTransform.gameObject); });

                    kidIndex++;
                }

                // Stops the countdown once every kid is served, so no life is lost during the
                // level change.
                if (kidIndex >= activedKids)
                {
                    barTween.Kill();
                }
            }
            else
            {
                this.canClick = true;
                this.craneTween.TogglePause();
            }


        });
    }

    void EffectDone(ParticleSystemEvent target)
    {
        canClick = true;

        if (kidIndex >= activedKids)
        {
            canClick = false;
            // The last level is the one whose kids fill Kids: with five entries, finishing
            // levelIndex 3 wins.
            if (activedKids >= Kids.Length)
            {
                Debug.Log("END GAME GOOD!");
                die(1);
                return;
            }
            kidIndex = 0;

            fadeScreen.DOFade(1, 0.3f).OnComplete(() =>
            {
                //reset
                this.levelIndex++;
                foreach (var toy in SpawnedGifts)
                {
                    // Objects already destroyed compare equal to null, so they are skipped.
                    if (toy != null)
                    {
                        Destroy(toy.gameObject);
                    }
                }
                SetLevelValues();
            });

        }
        // Resumes the crane tween paused by ScreenTouchEvent. This also runs while the next level
        // is being set up.
        craneTween.TogglePause();


    }


    Transform[] getGiftCount(Transform target)
    {
        // Gives two toys unless only one kid remains. With three active kids, kidIndex 2 gets one
        // toy, and kidIndex 0 or 1 gets two.
        Transform[] toysDropped = new Transform[kidIndex >= activedKids - 1 ? 1 : 2];
      
        Randomizer toysRandomizer = new Randomizer(ToysSequence.children, false);

        for (int i = 0; i < toysDropped.Length; i++)
        {
            ObjectSequence toys = Instantiate(ToysSequence, target.position, Quaternion.identity);
            toys.setCurrentChildIndex(toysRandomizer.getRandom(false));
            // Turning the collider off keeps these toys from triggering the crane, and the raised
            // sorting order draws them in front.
            toys.CurrentChild.GetComponent<PolygonCollider2D>().enabled = false;
            var currentRenderer = toys.CurrentChild.GetComponent<SpriteRenderer>();
            currentRenderer.sortingOrder +=2;
            toysDropped[i] = toys.transform;

        }

        return toysDropped;
    }
   

    /// <summary>
    /// Same rejection sampling as in BalonsPunchGame, checked against SpawnedGifts and retried with
    /// no limit.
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
        foreach (var p in SpawnedGifts)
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
