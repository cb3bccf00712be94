/*
 * Drives the dog key, dog order and geometric shape scenes, reading what a player would hear from
 * the captured log, where each "sound: " line names the dog or shape that played. Barks takes only
 * the lines after the last "NewOrder" mark and Prompt takes the last shape named, so each must be
 * called after the scene has logged that sound. Shapes reads the child on show in each group under
 * the first level.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class DogsAndShapesTests
{
    [Fact]
    public void DogPuzzleKey_WrongKeyCostsALife_RightKeysWin()
    {
        var game = Play.Scene<DogPuzzleKey>("DogPuzzleKey");
        Play.Wait(0.1f);
        // Clicking the active "level 1" object starts the level.
        Engine.Click(Play.All("level 1")[0]);
        Play.Wait(2);
        Transform[] keys = game.KeyNumbers[0].transform.Cast<Transform>().ToArray();
        // Any key whose shown index differs from the Cage's index is a wrong key.
        Engine.Click(keys.First(k => Play.Shown(k) != game.Cage.CurrentChildIndex).gameObject);
        Assert.Equal(2, Play.Hearts(game.Life));
        for (int i = 0; i < 3; i++)
        {
            Assert.False(game.gameIsDead);
            Engine.Click(keys.First(k => Play.Shown(k) == game.Cage.CurrentChildIndex).gameObject);
            Play.Wait(7);
        }
        Assert.True(Play.Won);
    }

    [Fact]
    public void DogSimonSays_ReloadReplaysTheOrder_WrongDogCostsALife_RightOrdersWin()
    {
        var game = Play.Scene<DogSimonSays>("DogSimonSays");
        Play.Wait(2);
        string[] order = Barks();
        Assert.Single(order);
        Engine.Click(Play.All("ReloadButton")[0]);
        Play.Wait(2);
        // The reload plays the same order again, so the barks since NewOrder are the order twice.
        Assert.Equal(order.Concat(order), Barks());
        Engine.Click(game.DogsAnimator.First(dog => dog.name != order[0]).gameObject);
        Assert.Equal(2, Play.Hearts(game.Life));
        Play.Wait(2);
        for (int round = 1; round <= 3; round++)
        {
            Assert.False(game.gameIsDead);
            // Round n clicks the first n dogs heard since the last NewOrder; the waits after
            // rounds 1, 2 and 3 are 6.5, 10 and 13.5 seconds.
            foreach (string bark in Barks().Take(round)) Engine.Click(Play.All(bark)[0]);
            Play.Wait(3 + 3.5f * round);
        }
        Assert.True(Play.Won);
    }

    [Fact]
    public void FormeGeometriceManager_TimeoutAndWrongShapeCostLives_RightShapesWin()
    {
        var game = Play.Scene<FormeGeometriceManager>("FormeGeometriceManager");
        Play.Wait(0.1f);
        Engine.Click(Play.All("level 1")[0]);
        Play.Wait(0.1f);
        string prompt = Prompt();
        // 9.5 seconds with no answer is expected to cost a heart and to play the prompt sound a
        // second time.
        Play.Wait(9.5f);
        Assert.Equal(2, Play.Hearts(game.Life));
        Assert.Equal(2, Play.Log.Split('\n').Count(line => line == "sound: " + prompt));
        Engine.Click(Shapes(game).First(shape => !shape.name.StartsWith(prompt)));
        Assert.Equal(1, Play.Hearts(game.Life));
        for (int i = 0; i < 3; i++)
        {
            Assert.False(game.gameIsDead);
            Engine.Click(Shapes(game).First(shape => shape.name.StartsWith(Prompt())));
            // Answered before the bar of the last prompt started: the next prompt gets a full bar.
            Play.Wait(0.9f);
            Assert.Equal(100, game.Bar.precentage);
        }
        Assert.True(Play.Won);
    }

    /// <summary>
    /// The dogs heard since the last new order
    /// </summary>
    static string[] Barks()
    {
        // Substring(7) removes the seven-character "sound: " prefix, leaving the dog's name.
        string since = Play.Log.Substring(Play.Log.LastIndexOf("NewOrder"));
        return since.Split('\n').Where(line => line.StartsWith("sound: dog")).Select(line => line.Substring(7).Trim()).ToArray();
    }

    static string Prompt()
    {
        string[] shapes = { "circle", "square", "triangle" };
        // The prefix is stripped from every line, and Last keeps the latest line that is exactly
        // one of the three shape names.
        return Play.Log.Split('\n').Select(line => line.Replace("sound: ", "").Trim()).Last(shapes.Contains);
    }

    static GameObject[] Shapes(FormeGeometriceManager game)
    {
        // Each child of the first level holds an ObjectSequence whose CurrentChild is the shape on
        // show.
        return game.Levels[0].Cast<Transform>().Select(group => group.GetComponent<ObjectSequence>().CurrentChild).ToArray();
    }
}
