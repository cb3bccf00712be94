// The host's part, which Unity does for a real build: builds the scene of a game, then runs
// frames, lists objects and clicks them from commands read one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || !Scenes.Names.Contains(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project example -- <" + string.Join("|", Scenes.Names) + ">");
            return 1;
        }
        Scenes.Build(args[0]);
        var listing = new List<GameObject>();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Wait(seconds);
            }
            else if (words.Length == 1 && words[0] == "show")
            {
                listing.Clear();
                foreach (GameObject root in Engine.RootObjects) Show(root, 0, listing);
            }
            else if (words.Length == 2 && words[0] == "click" && int.TryParse(words[1], out int n) && n >= 1 && n <= listing.Count)
            {
                Engine.Click(listing[n - 1]);
            }
            else
            {
                Console.WriteLine("usage: wait S | show | click N");
            }
        }
        return 0;
    }

    /// <summary>
    /// Runs the frames of this many seconds, 50 a second
    /// </summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 50); i++) Engine.Step(0.02f);
    }

    /// <summary>
    /// Lists an active object and its active children: number, indent, name, position, [click]
    /// </summary>
    static void Show(GameObject obj, int depth, List<GameObject> listing)
    {
        if (!obj.activeSelf) return;
        listing.Add(obj);
        Vector3 p = obj.transform.position;
        Collider2D collider = obj.GetComponent<Collider2D>();
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1}{2} ({3:F2}, {4:F2}){5}", listing.Count,
            new string(' ', 2 * depth), obj.name, p.x, p.y, collider != null && collider.enabled ? " [click]" : ""));
        foreach (Transform child in obj.transform) Show(child.gameObject, depth + 1, listing);
    }
}
