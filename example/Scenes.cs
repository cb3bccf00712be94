// The host's part, which a scene file holds in Unity: each game's objects, components and
// inspector values, built in code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;

public static class Scenes
{
    public static readonly string[] Names = { "BalonsPunchGame", "ButtoneCuLitereManager", "ClickTheLetterGame", "BouncingBall" };

    static Transform prefabs;

    /// <summary>
    /// Empties the scene and builds the named one; returns its game script
    /// </summary>
    public static MonoBehaviour Build(string name)
    {
        Engine.Reset();
        prefabs = null;
        switch (name)
        {
            case "BalonsPunchGame": return BalonsPunchGame();
            case "ButtoneCuLitereManager": return ButtoneCuLitereManager();
            case "ClickTheLetterGame": return ClickTheLetterGame();
            case "BouncingBall": return BouncingBall();
            default: return null;
        }
    }

    static MonoBehaviour BalonsPunchGame()
    {
        var game = Add<BalonsPunchGame>("BalonsPunchGame");
        game.goodFX = Clip("pop");
        game.punchFX = Fx("PunchFX");
        var balon = Prefab("Balon", click: true);
        Obj("balloon", balon.transform).transform.localScale = Vector3.zero;
        Sequence("face", balon.transform, new[] { "happy", "sad" }).transform.localScale = Vector3.zero;
        game.balonPrefab = balon.transform;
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
        game.ButtonsPosition = new[] { 2.5f, 0, -2.5f }.Select(y => Obj("slot", null, 12, y).transform).ToArray();
        game.SetButtonsPosition = Prefab("Column", 12).transform;
        var button = Sequence("Button", Prefabs(), States, click: true);
        Sequence("letter", button.transform, Letters);
        game.ButtonPrefab = button.transform;
        game.Backgrounds = new[] { Obj("background").transform, Obj("background", null, 19.17f).transform };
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
        set.buttons = new ObjectSequence[3];
        set.elements = new ObjectSequence[3];
        for (int i = 0; i < 3; i++)
        {
            set.buttons[i] = Sequence("button", set.transform, States, 0, 2.5f - 2.5f * i, true);
            set.elements[i] = Sequence("letter", set.buttons[i].transform, Letters);
        }
        game.buttonSetPrefab = set;
        game.goodEffectPrefab = Fx("GoodFX");
        return game;
    }

    static MonoBehaviour BouncingBall()
    {
        var ball = Obj("ball").AddComponent<BouncingBall>();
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
        var sequence = Add<ObjectSequence>(name, parent, x, y, click);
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
        fx.AddComponent<ParticleSystem>().duration = duration;
        return fx.AddComponent<ParticleSystemCleaner>();
    }

    static LifeHUD Life(int hearts)
    {
        var life = Add<LifeHUD>("Life", null, -8, 4.5f);
        for (int i = 0; i < hearts; i++) Obj("heart", life.transform, i);
        return life;
    }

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
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }
}
