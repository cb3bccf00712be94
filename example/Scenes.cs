// The host's part, which a scene file holds in Unity: each game's objects, components and
// inspector values, built in code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Visual;

public static class Scenes
{
    /// <summary>
    /// Program accepts only an argument found in this list before calling Build, and each entry has
    /// its own case in Build's switch, so a name added here needs a matching case there.
    /// </summary>
    public static readonly string[] Names = { "BalonsPunchGame", "ButtoneCuLitereManager", "ClickTheLetterGame", "DogPuzzleKey", "DogSimonSays",
        "FormeGeometriceManager", "GiftsMinerGame", "PopPopMonkeyManager", "ToySeekerGame", "BouncingBall" };

    /// <summary>
    /// The inactive root that Prefabs() creates on first use and every Prefab call parents under,
    /// shared by all builders during one build.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// Empties the scene and builds the named one; returns its game script
    /// </summary>
    public static MonoBehaviour Build(string name)
    {
        Engine.Reset();
        // Cleared before any builder runs so the first Prefabs() call of this build makes a new
        // root instead of returning the previous scene's one.
        prefabs = null;
        switch (name)
        {
            case "BalonsPunchGame": return BalonsPunchGame();
            case "ButtoneCuLitereManager": return ButtoneCuLitereManager();
            case "ClickTheLetterGame": return ClickTheLetterGame();
            case "DogPuzzleKey": return DogPuzzleKey();
            case "DogSimonSays": return DogSimonSays();
            case "FormeGeometriceManager": return FormeGeometriceManager();
            case "GiftsMinerGame": return GiftsMinerGame();
            case "PopPopMonkeyManager": return PopPopMonkeyManager();
            case "ToySeekerGame": return ToySeekerGame();
            case "BouncingBall": return BouncingBall();
            // Reached only for a name with no case; Main never gets here because it checks Names
            // first.
            default: return null;
        }
    }

    static MonoBehaviour BalonsPunchGame()
    {
        var game = Add<BalonsPunchGame>("BalonsPunchGame");
        game.goodFX = Clip("pop");
        game.punchFX = Fx("PunchFX");
        // The balloon prefab's root gets a BoxCollider2D so it can be clicked, and it sits under
        // the inactive Prefabs root.
        var balon = Prefab("Balon", click: true);
        // Both the balloon child and the face sequence start at scale zero, so nothing of them is
        // visible until something scales them up.
        Obj("balloon", balon.transform).transform.localScale = Vector3.zero;
        Sequence("face", balon.transform, new[] { "happy", "sad" }).transform.localScale = Vector3.zero;
        game.balonPrefab = balon.transform;
        // With the corner below at (7, -3), the two corners span an area 14 units wide and 6 tall.
        game.topLeft = Obj("topLeft", null, -7, 3).transform;
        game.bottomRight = Obj("bottomRight", null, 7, -3).transform;
        game.minimumRange = 2;
        game.delay = 1;
        game.maxBalons = 6;
        game.maxBalonsOnScene = 4;
        game.maxSadBalons = 3;
        return game;
    }

    static MonoBehaviour ButtoneCuLitereManager()
    {
        var game = Add<ButtoneCuLitereManager>("ButtoneCuLitereManager");
        game.Life = Life(3);
        game.GoodFX = Clip("good");
        game.BadFX = Clip("bad");
        // One slot per y value gives three slots at x 12, from top (2.5) to bottom (-2.5).
        game.ButtonsPosition = new[] { 2.5f, 0, -2.5f }.Select(y => Obj("slot", null, 12, y).transform).ToArray();
        game.SetButtonsPosition = Prefab("Column", 12).transform;
        // Built straight under Prefabs() rather than through Prefab because it needs the States
        // children; it starts on "idle" and has a collider for clicks.
        var button = Sequence("Button", Prefabs(), States, click: true);
        // Every button holds all 38 letter variants, so which letter it shows depends only on its
        // child index.
        Sequence("letter", button.transform, Letters);
        game.ButtonPrefab = button.transform;
        game.Backgrounds = new[] { Obj("background").transform, Obj("background", null, 19.17f).transform };
        // Fx returns the cleaner, while the field takes the ParticleSystem that Fx added to the
        // same object.
        game.StarFX = Fx("StarFX").GetComponent<ParticleSystem>();
        game.ToAsk = 3;
        game.ColSecondToMove = 6;
        game.ColTimeToSpwan = 3;
        return game;
    }

    static MonoBehaviour ClickTheLetterGame()
    {
        var game = Add<ClickTheLetterGame>("ClickTheLetterGame");
        game.buttonSpawnLocation = Obj("spawn", null, 11).transform;
        game.buttonEndLocation = Obj("end", null, -11).transform;
        game.buttonFlySpeed = 8;
        game.toAsk = 3;
        game.Life = Life(3);
        game.GoodFX = Clip("good");
        game.BadFX = Clip("bad");
        var set = Prefab("AlarmButtonSet").AddComponent<AlarmButtonSet>();
        // Both arrays are sized for the three buttons that the loop below fills, index for index.
        set.buttons = new ObjectSequence[3];
        set.elements = new ObjectSequence[3];
        for (int i = 0; i < 3; i++)
        {
            // Button i sits at y 2.5 - 2.5i, so 2.5, 0 and -2.5 from top to bottom, each
            // clickable.
            set.buttons[i] = Sequence("button", set.transform, States, 0, 2.5f - 2.5f * i, true);
            set.elements[i] = Sequence("letter", set.buttons[i].transform, Letters);
        }
        game.buttonSetPrefab = set;
        game.goodEffectPrefab = Fx("GoodFX");
        return game;
    }

    static MonoBehaviour DogPuzzleKey()
    {
        var game = Add<DogPuzzleKey>("DogPuzzleKey");
        game.Life = Life(3);
        game.GoodFX = Clip("good");
        game.BadFX = Clip("bad");
        game.LevelSelector = Selector(2);
        // Makes one key row per entry, for 3 keys and for 5 keys, each centred below the door at y
        // -3.5.
        game.KeyNumbers = new[] { 3, 5 }.Select(keys =>
        {
            var level = Obj(keys + " keys", null, 0, -3.5f);
            for (int k = 0; k < keys; k++)
            {
                // Key k sits at x 2k - 4 and shows child k, whose name is Numbers[k]: for 5 keys,
                // x runs -4, -2, 0, 2, 4 with labels "1" to "5"; a 3-key row uses only the first
                // three spots.
                Each<SpriteRenderer>(Sequence("key " + (k + 1), level.transform, Numbers, 2 * k - 4, 0, true)).setCurrentChildIndex(k);
            }
            // Both rows start inactive, hiding their keys.
            level.SetActive(false);
            return level;
        }).ToArray();
        // The cage has five variants, "1 dogs" to "5 dogs", and starts on the first.
        game.Cage = Sequence("Cage", null, Numbers.Select(n => n + " dogs"), 0, 1);
        for (int n = 0; n < Numbers.Length; n++)
        {
            // Variant n gets n + 1 puppies at x d - 2; for n = 2 they stand at -2, -1 and 0.
            for (int d = 0; d <= n; d++) Each<SpriteRenderer>(Sequence("dog", game.Cage.children[n].transform, new[] { "puppy" }, d - 2));
        }
        game.Door = Sequence("Door", null, new[] { "closed", "open" }, 3, 1);
        game.KeyHole = Obj("KeyHole", null, 3, 0.5f);
        game.StarFX = Fx("StarFX").GetComponent<ParticleSystem>();
        game.ToAsk = 3;
        return game;
    }

    static MonoBehaviour DogSimonSays()
    {
        var game = Add<DogSimonSays>("DogSimonSays");
        game.Life = Life(3);
        game.GoodFX = Clip("good");
        game.BadFX = Clip("bad");
        string[] dogs = { "dog 1", "dog 2", "dog 3", "dog 4" };
        game.DogsAnimator = dogs.Select((name, i) =>
        {
            // Dog i stands at x 4i - 6, which gives -6, -2, 2 and 6, each with an Animator and a
            // click collider.
            var dog = Add<Animator>(name, null, 4 * i - 6, 0, true);
            Obj("idle", dog.transform);
            // The eating child starts hidden so only idle shows.
            Obj("eating", dog.transform).SetActive(false);
            return dog;
        }).ToArray();
        // One 1-second bark clip and one 0.3-second delay per dog, in dog order.
        game.dogsBarkFX = dogs.Select(name => Clip(name, 1)).ToArray();
        game.dogsBarkDelay = dogs.Select(name => 0.3f).ToArray();
        // Reads the dogs' positions, so it must run after DogsAnimator is assigned; with no
        // parent, each dog's position is its local one, and the mouth sits 0.5 to its right.
        game.DogMouth = game.DogsAnimator.Select(dog => Obj("mouth", null, dog.transform.position.x + 0.5f, 0.5f)).ToArray();
        game.BiscuitsPositions = game.DogsAnimator.Select(dog => Obj("biscuits", null, dog.transform.position.x, -2).transform).ToArray();
        game.Biscuit = Prefab("Biscuit").AddComponent<SpriteRenderer>();
        game.ReloadButton = Obj("ReloadButton", null, 7, 4, true);
        game.StarFX = Fx("StarFX").GetComponent<ParticleSystem>();
        game.ToAsk = 3;
        return game;
    }

    static MonoBehaviour FormeGeometriceManager()
    {
        var game = Add<FormeGeometriceManager>("FormeGeometriceManager");
        game.Life = Life(3);
        // Level 1's variants come in pairs of one shape; level 2's groups each show another shape.
        string[] pairs = { "circle", "circle", "square", "square", "triangle", "triangle" };
        string[] shapes = { "circle", "square", "triangle", "star" };
        // One clip per variant in pairs, so clip index i matches level-1 variant index i.
        game.GeometricShapesLevel1FX = pairs.Select(shape => Clip(shape, 1)).ToArray();
        game.GeometricShapesLevel2FX = shapes.Select(shape => Clip(shape, 1)).ToArray();
        game.backgroundMusicFX = Clip("music", 5);
        game.GoodFX = Clip("good");
        game.BadFX = Clip("bad");
        var level1 = Obj("level 1 shapes");
        for (int g = 0; g < 3; g++)
        {
            // Three groups at x -4, 0 and 4, whose variants alternate "circle red", "circle blue",
            // "square red" and so on (even index red, odd blue); each starts on "circle red".
            Each<BoxCollider2D>(Sequence("shape group", level1.transform, pairs.Select((shape, i) => shape + (i % 2 == 0 ? " red" : " blue")), 4 * g - 4));
        }
        var level2 = Obj("level 2 shapes");
        for (int g = 0; g < shapes.Length; g++)
        {
            // Four groups at x -4.5, -1.5, 1.5 and 4.5; group g shows shapes[g], so the row reads
            // circle, square, triangle, star.
            Each<BoxCollider2D>(Sequence("shape group", level2.transform, shapes, 3 * g - 4.5f)).setCurrentChildIndex(g);
        }
        level1.SetActive(false);
        level2.SetActive(false);
        game.Levels = new[] { level1.transform, level2.transform };
        game.Bar = Add<ScalingBar>("Bar", null, 0, 4.5f);
        game.PersonDancings = new[] { Add<Animator>("Girl", null, -7, -3), Add<Animator>("Boy", null, 7, -3) };
        game.LevelSelector = Selector(2);
        game.ListenButton = Obj("ListenButton", null, 7, 4, true);
        game.StarFX = Fx("StarFX");
        // Per-level values, index 0 for the first level: 3 to ask with 8 seconds for level 1, and
        // 4 with 6 seconds for level 2.
        game.ToAsk = new[] { 3, 4 };
        game.maxTime = new[] { 8f, 6f };
        return game;
    }

    static MonoBehaviour GiftsMinerGame()
    {
        var game = Add<GiftsMinerGame>("GiftsMinerGame");
        game.lifeHud = Life(3);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        // The scene's animation: the crane's rail sways 4 either way of the middle, so the game's
        // own crane tweens move the crane on it.
        var rail = Obj("crane rail", null, 0, 4);
        // The tween drives p linearly from 0 to 1 over 6 seconds and then back, looping forever; x
        // = 4 sin(2πp) reaches 4 at p = 0.25 and -4 at p = 0.75, while y stays at the rail's 4.
        DOTween.To(() => 0, p => rail.transform.position = new Vector3(4 * Mathf.Sin(2 * Mathf.PI * p), 4), 1, 6)
            .SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetId("CRANE");
        // The crane is a child of the rail, so it carries the rail's sway along with whatever the
        // game's own tweens do.
        game.Crane = Obj("Crane", rail.transform).transform;
        game.Crane.gameObject.AddComponent<BoxCollider2D>();
        game.moveTarget = Obj("moveTarget", game.Crane, 0, -7).transform;
        game.ClawCenterPoint = Obj("ClawCenterPoint", game.Crane, 0, -0.6f).transform;
        game.Claws = new[] { Obj("claw left", game.Crane, -0.4f).transform, Obj("claw right", game.Crane, 0.4f).transform };
        // Walls go from x -9 to 9 in steps of 1.5, which makes 13 clickable walls; since 1.5 adds
        // up exactly in float, the last one lands on 9.
        for (float x = -9; x <= 9; x += 1.5f) Obj("wall", null, x, -3.5f, true);
        game.tapScreen = Obj("tapScreen", null, 0, -5, true).transform;
        game.starsFX = Fx("starsFX");
        game.Kids = Enumerable.Range(0, 3).Select(i =>
        {
            // Kid i stands at x 2.5i - 8, giving -8, -5.5 and -3; each girl and boy variant holds
            // its own waiting/happy sequence, which starts on "waiting".
            var kid = Sequence("kid", null, new[] { "girl", "boy" }, 2.5f * i - 8, -4.5f);
            foreach (GameObject variant in kid.children) Fill(variant.AddComponent<ObjectSequence>(), new[] { "waiting", "happy" });
            kid.gameObject.SetActive(false);
            return kid;
        }).ToArray();
        game.ToysSequence = Catchables("ToysSequence", "gift", "bear", "car", "doll", "ball");
        game.GiftsSequence = Catchables("GiftsSequence", "gift", "cadou red", "cadou blue");
        game.fruitsSequence = Catchables("fruitsSequence", "fruit", "apple", "pear", "banana");
        var fade = Add<SpriteRenderer>("fadeScreen");
        fade.color = Color.black;
        // The black screen starts hidden.
        fade.gameObject.SetActive(false);
        game.fadeScreen = fade;
        game.bar = Add<ScalingBar>("bar", null, 0, 4.8f);
        // With the corner below, the area spans x -6 to 6 and y 0 to -2.5.
        game.topLeft = Obj("topLeft", null, -6, 0).transform;
        game.bottomRight = Obj("bottomRight", null, 6, -2.5f).transform;
        game.levelIndex = 0;
        game.minimumRange = 1.5f;
        game.maxTimePerRound = 40;
        game.increasePrecentageIndex = 20;
        // Clicks are taken only once the pop-in has ended and the timer has started.
        game.canClick = false;
        return game;
    }

    /// <summary>
    /// A prefab sequence at scale 0 of tagged things the crane can catch
    /// </summary>
    static ObjectSequence Catchables(string name, string tag, params string[] children)
    {
        // Fill makes the named children first, then each child gets a PolygonCollider2D and a
        // SpriteRenderer; Prefab puts the sequence under the inactive root.
        var sequence = Each<SpriteRenderer>(Each<PolygonCollider2D>(Fill(Prefab(name).AddComponent<ObjectSequence>(), children)));
        // Every child gets the same tag, which sets the three catchable kinds apart.
        sequence.children.ForEach(child => child.tag = tag);
        sequence.transform.localScale = Vector3.zero;
        return sequence;
    }

    static MonoBehaviour PopPopMonkeyManager()
    {
        var game = Add<PopPopMonkeyManager>("PopPopMonkeyManager");
        game.Life = Life(3);
        game.HeraGoodFX = Clip("hera laughs");
        game.HeraBadFX = Clip("hera sighs");
        game.BadFX = Clip("bad");
        game.hammerPoofFX = Clip("poof", 1);
        // Hera is type 0 and the monkey type 1; only type 0 gets heads in Character.
        game.Characters = new[] { Character<PopPopHera>("PopPopHera", "hera", 0), Character<PopPopMonkey>("PopPopMonkey", "monkey", 1) };
        // Hole i has x 4(i % 3) - 4 and is in the top row (y 1) for i < 3, bottom row (y -2.5)
        // otherwise; i = 4 lands at (0, -2.5).
        game.Holes = Enumerable.Range(0, 6).Select(i => Obj("hole", null, 4 * (i % 3) - 4, i < 3 ? 1 : -2.5f).transform).ToArray();
        game.Hammer = Prefab("Hammer").AddComponent<SpriteRenderer>().transform;
        game.PoofFX = Fx("PoofFX").GetComponent<ParticleSystem>();
        game.ToAsk = 3;
        game.MonkeySpawnInterval = 1.5f;
        return game;
    }

    /// <summary>
    /// A character prefab whose sequence is on its root; Hera's variants hold the idle, hit and
    /// not-hit heads
    /// </summary>
    static PopPopMonkey Character<T>(string name, string variant, int type) where T : PopPopMonkey, new()
    {
        var character = Prefab(name).AddComponent<T>();
        character.type = type;
        // The sequence sits on the character's root object itself, so its two variants are direct
        // children of the prefab.
        character.CharacterSequence = Each<BoxCollider2D>(Fill(character.gameObject.AddComponent<ObjectSequence>(), new[] { variant + " 1", variant + " 2" }));
        // The filter ignores v and tests only type, so it passes every variant for type 0 and none
        // for any other type; idle starts shown and the other two heads hidden.
        foreach (GameObject v in character.CharacterSequence.children.Where(v => type == 0))
        {
            Obj("idle head", v.transform);
            Obj("hit head", v.transform).SetActive(false);
            Obj("not hit head", v.transform).SetActive(false);
        }
        return character;
    }

    static MonoBehaviour ToySeekerGame()
    {
        var game = Add<ToySeekerGame>("ToySeekerGame");
        game.lifeHud = Life(3);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        string[] shelves = { "top", "middle", "bottom" };
        game.Shelfs = shelves.Select((shelf, i) =>
        {
            // Shelves stand at x 6 and y 2.5, 0 and -2.5, each with a box collider and two hidden
            // slots at local x -0.5 and 0.5.
            var obj = Obj("shelf " + shelf, null, 6, 2.5f - 2.5f * i);
            obj.AddComponent<BoxCollider2D>();
            for (int k = 0; k < 2; k++) Obj("slot", obj.transform, k - 0.5f, 0.5f).SetActive(false);
            return obj.transform;
        }).ToArray();
        game.ShelfClips = shelves.Select(shelf => Clip("shelf " + shelf)).ToArray();
        game.HandsClips = new[] { Clip("left hand"), Clip("right hand") };
        // Uses only the first seven toys, "ball" to "kite", in Toys order, for both the front and
        // the behind clips.
        game.FrontVoiceClips = Toys.Take(7).Select(toy => Clip("in front of " + toy)).ToArray();
        game.BackVoiceClips = Toys.Take(7).Select(toy => Clip("behind " + toy)).ToArray();
        // Takes a CircleCollider2D, not the BoxCollider2D that click: true would give.
        game.listenButton = Obj("listenButton", null, 7, 4.5f).AddComponent<CircleCollider2D>().transform;
        // Sequence 1 of an item stands in front of sequence 0; the hands hold a toy each, the two
        // that items never show.
        var hands = Obj("hands", null, -7);
        // Index 2 is "doll" and index 3 is "bear".
        ToyRow("right hand", hands.transform, 0.5f).setCurrentChildIndex(2);
        ToyRow("left hand", hands.transform, -0.5f).setCurrentChildIndex(3);
        // AllItems[0] is the hands; items 1 to 3 follow at x -3, 0 and 3.
        game.AllItems = new[] { hands.transform }.Concat(Enumerable.Range(1, 3).Select(n =>
        {
            var item = Obj("item " + n, null, 3 * n - 6);
            // The back row sits 0.5 above the item's centre and the front row 0.5 below it; both
            // start on "ball".
            ToyRow("back", item.transform, 0.5f);
            ToyRow("front", item.transform, -0.5f);
            return item.transform;
        })).ToArray();
        game.starFX = Fx("starFX");
        game.toAsk = 3;
        return game;
    }

    static ObjectSequence ToyRow(string name, Transform item, float y)
    {
        // Each of the 14 toy variants gets a SpriteRenderer and a BoxCollider2D, and the row is
        // centred on the item at x 0.
        return Each<BoxCollider2D>(Each<SpriteRenderer>(Sequence(name, item, Toys, 0, y)));
    }

    static readonly string[] Toys = { "ball", "car", "doll", "bear", "duck", "drum", "kite", "boat", "train", "robot", "horse", "plane", "top", "blocks" };

    static MonoBehaviour BouncingBall()
    {
        var ball = Obj("ball").AddComponent<BouncingBall>();
        // The ball's scene has no game manager: BouncingBall and its Rigidbody2D sit on one root
        // object.
        ball.gameObject.AddComponent<Rigidbody2D>();
        ball.startSpeed = 4;
        return ball;
    }

    /// <summary>
    /// An object at a local position, with a collider where a player clicks it
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool click = false)
    {
        var obj = new GameObject(name);
        // The parent is set before localPosition so x and y are taken relative to it; with a null
        // parent the object is at the root and the values are world coordinates.
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y);
        if (click) obj.AddComponent<BoxCollider2D>();
        return obj;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, bool click = false) where T : Component, new()
    {
        return Obj(name, parent, x, y, click).AddComponent<T>();
    }

    /// <summary>
    /// An ObjectSequence whose children have these names, showing the first
    /// </summary>
    static ObjectSequence Sequence(string name, Transform parent, IEnumerable<string> children, float x = 0, float y = 0, bool click = false)
    {
        return Fill(Add<ObjectSequence>(name, parent, x, y, click), children);
    }

    /// <summary>
    /// Gives the sequence children with these names, showing the first
    /// </summary>
    static ObjectSequence Fill(ObjectSequence sequence, IEnumerable<string> children)
    {
        // Any earlier children list is replaced with new objects parented under the sequence, in
        // the given order.
        sequence.children = children.Select(child => Obj(child, sequence.transform)).ToList();
        sequence.setCurrentChildIndex(0);
        return sequence;
    }

    /// <summary>
    /// The inactive root of the prefabs
    /// </summary>
    static Transform Prefabs()
    {
        if (prefabs == null)
        {
            prefabs = Obj("Prefabs").transform;
            // Inactive so that everything under it stays out of the scene, and Show in Program
            // skips the whole subtree because it stops at an object whose activeSelf is false.
            prefabs.gameObject.SetActive(false);
        }
        return prefabs;
    }

    static GameObject Prefab(string name, float x = 0, float y = 0, bool click = false)
    {
        return Obj(name, Prefabs(), x, y, click);
    }

    /// <summary>
    /// A particle effect prefab that cleans itself up when done
    /// </summary>
    static ParticleSystemCleaner Fx(string name, float duration = 0.5f)
    {
        var fx = Prefab(name);
        // The default 0.5 seconds is used unless a caller passes a duration.
        fx.AddComponent<ParticleSystem>().duration = duration;
        return fx.AddComponent<ParticleSystemCleaner>();
    }

    /// <summary>
    /// Adds the component to each child of the sequence
    /// </summary>
    static ObjectSequence Each<T>(ObjectSequence sequence) where T : Component, new()
    {
        // Returns the same sequence so calls can be chained, as in Each<A>(Each<B>(...)).
        foreach (GameObject child in sequence.children) child.AddComponent<T>();
        return sequence;
    }

    /// <summary>
    /// A level chooser with a button for each level
    /// </summary>
    static GradiDificultySelector Selector(int levels)
    {
        var selector = Add<GradiDificultySelector>("LevelSelector");
        // Children are made in level order because GradiDificultySelector numbers its buttons by
        // child order; two levels put them at x -1.5 and 1.5.
        for (int i = 0; i < levels; i++) Obj("level " + (i + 1), selector.transform, 3 * i - 1.5f, 0, true);
        return selector;
    }

    static LifeHUD Life(int hearts)
    {
        var life = Add<LifeHUD>("Life", null, -8, 4.5f);
        // Hearts sit at local x 0, 1 and 2; LifeHUD.decreaseLifes hides the last active one first.
        for (int i = 0; i < hearts; i++) Obj("heart", life.transform, i);
        return life;
    }

    /// <summary>
    /// Entry k is named k + 1, so child index k of a number sequence shows "k + 1".
    /// </summary>
    static readonly string[] Numbers = { "1", "2", "3", "4", "5" };

    /// <summary>
    /// A button's states; 2 is found
    /// </summary>
    static readonly string[] States = { "idle", "pressed", "found" };

    /// <summary>
    /// A letter sequence's children: 0 to 16 are good answers, 17 to 37 bad ones
    /// </summary>
    static readonly string[] Letters = Enumerable.Range(0, 38).Select(i => (i < 17 ? "good " : "bad ") + i).ToArray();

    static AudioClip Clip(string name, float seconds = 0.5f)
    {
        // The clip has seconds × 1000 samples at 1000 Hz in one channel, so its length equals
        // seconds; the default 0.5 gives 500 samples.
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }
}
