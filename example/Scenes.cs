// The host's part, which a scene file holds in Unity: each game's objects, components and
// inspector values, built in code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EduUtils.Visual;

public static class Scenes
{
    public static readonly string[] Names = { "BouncingBall" };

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
            case "BouncingBall": return BouncingBall();
            default: return null;
        }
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
    /// An object under the inactive Prefabs root
    /// </summary>
    static GameObject Prefab(string name)
    {
        if (prefabs == null)
        {
            prefabs = Obj("Prefabs").transform;
            prefabs.gameObject.SetActive(false);
        }
        return Obj(name, prefabs);
    }

    static AudioClip Clip(string name, float seconds = 0.5f)
    {
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }
}
