/*
 * Plays three balloon and letter scenes through Play and Engine.Click, checking that wrong clicks
 * cost hearts, that an ignored click leaves the scene alone, and that right clicks end in the
 * logged win. Each test builds its scene with Play.Scene, which starts a fresh captured log, and
 * then moves the clock with Play.Wait between clicks. The helpers pick buttons by the index their
 * ObjectSequence shows, treating indexes of 17 or more as wrong and lower ones as right.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BalonsAndLettersTests
{
    [Fact]
    public void BalonsPunchGame_HappyBalloonIgnored_PoppingTheSadOnesWins()
    {
        var game = Play.Scene<BalonsPunchGame>("BalonsPunchGame");
        Play.Wait(2.1f);
        // The happy balloon is the one whose second child shows index 0; the sad ones show 1.
        Transform happy = game.balons.First(b => Play.Shown(b.GetChild(1)) == 0);
        Engine.Click(happy.gameObject);
        Play.Wait(0.1f);
        // Object's == counts a destroyed object as null, so this checks that the click did not
        // destroy the balloon.
        Assert.True(happy != null);
        Assert.Equal(3, game.balons.Count);
        Assert.Equal(3, game.maxSadBalons);
        // At most 20 rounds, so a game that never ends fails on Won instead of looping; ToList
        // fixes the sad balloons before any click can change the list.
        for (int i = 0; i < 20 && !game.gameIsDead; i++)
        {
            foreach (Transform sad in game.balons.Where(b => Play.Shown(b.GetChild(1)) == 1).ToList()) Engine.Click(sad.gameObject);
            Play.Wait(1);
        }
        Assert.True(Play.Won);
        Assert.True(happy != null);
    }

    [Fact]
    public void ButtoneCuLitereManager_WrongClicksAndMissedColumnCostLives_RightClicksWin()
    {
        var game = Play.Scene<ButtoneCuLitereManager>("ButtoneCuLitereManager");
        Play.Wait(0.1f);
        // Child 3 of each button holds the letter; an index of 17 or more marks a wrong button.
        Transform bad = Buttons("Column(Clone)", 0).First(b => Play.Shown(b.GetChild(3)) >= 17);
        Engine.Click(bad.gameObject);
        Engine.Click(bad.gameObject);
        Assert.Equal(2, Play.Hearts(game.Life));
        ClickGood(Buttons("Column(Clone)", 0), 3);
        // Column 0 is left with its wrong buttons while the clock runs on, so the later check
        // expects one more heart gone.
        Play.Wait(6.4f);
        ClickGood(Buttons("Column(Clone)", 1), 3);
        Play.Wait(3);
        Assert.Equal(1, Play.Hearts(game.Life));
        Assert.False(game.gameIsDead);
        Play.Wait(3);
        Assert.True(Play.Won);
    }

    [Fact]
    public void ClickTheLetterGame_WrongClicksAndMissedSetCostLives_RightClicksWin()
    {
        var game = Play.Scene<ClickTheLetterGame>("ClickTheLetterGame");
        Play.Wait(0.1f);
        var first = Object.FindObjectsOfType<AlarmButtonSet>()[0];
        // elements and buttons line up by index, so a button's letter is the element at its own
        // index.
        var bad = first.buttons.First(b => first.elements[System.Array.IndexOf(first.buttons, b)].CurrentChildIndex >= 17);
        Engine.Click(bad.gameObject);
        Engine.Click(bad.gameObject);
        Assert.Equal(2, Play.Hearts(game.Life));
        ClickGood(first);
        // Ten seconds with the other sets unanswered is expected to cost one more heart.
        Play.Wait(10);
        Assert.Equal(1, Play.Hearts(game.Life));
        foreach (var set in Object.FindObjectsOfType<AlarmButtonSet>().Take(2)) ClickGood(set);
        Assert.False(game.gameIsDead);
        Play.Wait(1);
        Assert.True(Play.Won);
    }

    static Transform[] Buttons(string column, int index)
    {
        // Play.All keeps Engine.objects order, so the index counts the active clones in the order
        // they were made; the children are copied so that later changes to the hierarchy do not
        // shift them.
        return Play.All(column)[index].transform.Cast<Transform>().ToArray();
    }

    static void ClickGood(Transform[] buttons, int letterChild)
    {
        Engine.Click(buttons.First(b => Play.Shown(b.GetChild(letterChild)) < 17).gameObject);
    }

    static void ClickGood(AlarmButtonSet set)
    {
        Engine.Click(set.buttons.First(b => set.elements[System.Array.IndexOf(set.buttons, b)].CurrentChildIndex < 17).gameObject);
    }
}
