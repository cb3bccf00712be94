using System;
using System.IO;
using System.Linq;
using UnityEngine;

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
        for (int i = 0; i < Math.Round(seconds * 50); i++) Engine.Step(0.02f);
    }

    /// <summary>
    /// The active objects with this name
    /// </summary>
    public static GameObject[] All(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray();
    }
}
