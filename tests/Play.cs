using System;
using System.IO;
using System.Linq;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;

/// <summary>
/// Drives a built scene as the example does, and keeps what it logs
/// </summary>
public static class Play
{
    static StringWriter log;

    /// <summary>
    /// Builds the scene and starts keeping its output
    /// </summary>
    public static T Scene<T>(string name) where T : MonoBehaviour
    {
        log = new StringWriter();
        Console.SetOut(log);
        return (T)Scenes.Build(name);
    }

    public static string Log { get { return log.ToString(); } }

    public static void Wait(float seconds)
    {
        Program.Wait(seconds);
    }

    public static bool Won { get { return Log.Contains("Game over: won"); } }

    public static bool Lost { get { return Log.Contains("Game over: lost"); } }

    public static int Hearts(LifeHUD life)
    {
        return life.transform.Cast<Transform>().Count(heart => heart.gameObject.activeSelf);
    }

    /// <summary>
    /// The index shown by the ObjectSequence on this object
    /// </summary>
    public static uint Shown(Transform sequence)
    {
        return sequence.GetComponent<ObjectSequence>().CurrentChildIndex;
    }

    /// <summary>
    /// The active objects with this name
    /// </summary>
    public static GameObject[] All(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray();
    }
}
