/*
 * Plays the crane gift scene, the monkey pop scene and the toy shelf scene to a win, checking that
 * a timeout, a monkey hit or a wrong toy costs one heart. The crane test aims by stepping the
 * clock until the crane is over a chosen x and then tapping the screen. The toy test reads the
 * spoken question and the shelf line from the captured log and works out the answer from them.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class MinerMonkeyToysTests
{
    [Fact]
    public void GiftsMinerGame_TimerCostsALife_CaughtToysServeKids_LastLevelServedWins()
    {
        var game = Play.Scene<GiftsMinerGame>("GiftsMinerGame");
        Play.Wait(3);
        // A whole maxTimePerRound without a catch, after the 3 s start, is expected to cost one
        // heart.
        Play.Wait(game.maxTimePerRound);
        Assert.Equal(2, Play.Hearts(game.lifeHud));
        bool served = false;
        for (int attempt = 0; attempt < 40 && !game.gameIsDead; attempt++)
        {
            // The crane sways 4 either way of where its last descent left it on the rail: a toy out
            // of reach is first brought into it by a descent from the other side of the middle.
            Collider2D[] items = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (c.CompareTag("gift") || c.CompareTag("fruit"))).ToArray();
            float reach = game.Crane.localPosition.x;
            // false sorts before true, so gifts within reach come first, and then gifts with no
            // other item above them within 1.2 in x.
            Collider2D toy = items.Where(c => c.CompareTag("gift"))
                .OrderBy(c => Mathf.Abs(c.transform.position.x - reach) > 3.8f)
                .ThenBy(c => items.Any(o => o != c && Mathf.Abs(o.transform.position.x - c.transform.position.x) < 1.2f && o.transform.position.y > c.transform.position.y))
                .First();
            float x = toy.transform.position.x;
            // For example, with reach 1 and a gift at 6, the crane aims at Clamp(-6, -3.5, 3.5) +
            // 1 = -2.5.
            if (Mathf.Abs(x - reach) > 3.8f) x = Mathf.Clamp(-x, -3.5f, 3.5f) + reach;
            // At most 400 steps, which is 8 seconds, to bring the crane within 0.1 of the target.
            for (int i = 0; i < 400 && Mathf.Abs(game.Crane.position.x - x) > 0.1f; i++) Engine.Step(0.02f);
            Engine.Click(game.tapScreen.gameObject);
            Play.Wait(6);
            // The run counts as served if the first kid's sequence ever shows index 1.
            served |= Play.Shown(game.Kids[0].CurrentChild.transform) == 1;
        }
        Assert.True(served);
        Assert.True(Play.Won);
    }

    [Fact]
    public void PopPopMonkeyManager_HittingTheMonkeyCostsALife_HittingHeraWins()
    {
        var game = Play.Scene<PopPopMonkeyManager>("PopPopMonkeyManager");
        bool monkeyHit = false;
        for (int i = 0; i < 5000 && !game.gameIsDead; i++)
        {
            Engine.Step(0.02f);
            // Characters of type 0 are always hit, but a type 1 character only until the first one
            // has been hit, so exactly one monkey hit is expected to cost exactly one heart.
            foreach (PopPopMonkey character in Object.FindObjectsOfType<PopPopMonkey>().Where(c => !c.IsHit && (c.type == 0 || !monkeyHit)))
            {
                monkeyHit |= character.type == 1;
                Engine.Click(character.CharacterSequence.CurrentChild);
            }
        }
        Assert.True(monkeyHit);
        Assert.Equal(2, Play.Hearts(game.Life));
        Assert.Equal(game.ToAsk, game.asked);
        Assert.True(Play.Won);
    }

    [Fact]
    public void ToySeekerGame_WrongToyCostsALife_RightToyGoesToTheRightShelf_AnswersWin()
    {
        var game = Play.Scene<ToySeekerGame>("ToySeekerGame");
        Play.Wait(0.1f);
        GameObject answer = Answer(game);
        // Any toy named differently from the answer is a wrong toy.
        Engine.Click(Toys(game).First(toy => toy.name != answer.name));
        Assert.Equal(2, Play.Hearts(game.lifeHud));
        for (int q = 0; q < game.toAsk; q++)
        {
            Assert.False(game.gameIsDead);
            answer = Answer(game);
            Engine.Click(answer);
            string shelf = Play.Log.Split('\n').Last(line => line.Contains("Pe raftul"));
            // The shelf line picks shelf 0 when it contains "sus", 1 when it contains "mijloc",
            // and 2 otherwise.
            Transform asked = game.Shelfs[shelf.Contains("sus") ? 0 : shelf.Contains("mijloc") ? 1 : 2];
            Engine.Click(asked.gameObject);
            Play.Wait(1.5f);
            // After 1.5 s an active slot on the asked shelf must sit within 0.01 of where the toy
            // now is.
            Assert.Contains(asked.Cast<Transform>(), slot => slot.gameObject.activeSelf && Vector3.Distance(slot.position, answer.transform.position) < 0.01f);
        }
        Assert.True(Play.Won);
    }

    /// <summary>
    /// The toy the last question asks for, found as a player would from what it says
    /// </summary>
    static GameObject Answer(ToySeekerGame game)
    {
        string question = Play.Log.Split('\n').Last(line => line.StartsWith("Jucaria")).Trim();
        // Questions containing "mîna" are answered from the rows of the first item: row 1 when
        // "stanga" appears, row 0 otherwise.
        if (question.Contains("mîna")) return Rows(game.AllItems[0])[question.Contains("stanga") ? 1 : 0].CurrentChild;
        int asked = question.Contains("fata") ? 0 : 1;
        // The last word of the question names what is shown in the asked row of one of the other
        // items, and the answer is shown in that item's other row.
        string seen = question.Substring(question.LastIndexOf(' ') + 1);
        ObjectSequence[] rows = game.AllItems.Skip(1).Select(Rows).First(r => r[asked].CurrentChild.name == seen);
        return rows[1 - asked].CurrentChild;
    }

    static ObjectSequence[] Rows(Transform item)
    {
        // Only active sequences are returned, in depth-first order, so row indexes follow the
        // hierarchy and skip hidden rows.
        return item.GetComponentsInChildren<ObjectSequence>();
    }

    static GameObject[] Toys(ToySeekerGame game)
    {
        return game.AllItems.SelectMany(Rows).Select(row => row.CurrentChild).ToArray();
    }
}
