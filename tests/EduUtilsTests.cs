using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

// The tests share the engine's static scene and clock.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EduUtilsTests
{
    [Fact]
    public void DefaultRuleGivesEveryValueOnceBeforeRepeating()
    {
        var random = new Randomizer(3, 7);
        for (int round = 0; round < 3; round++)
        {
            var drawn = Enumerable.Range(0, 5).Select(_ => random.getRandom()).OrderBy(v => v);
            Assert.Equal(new[] { 3, 4, 5, 6, 7 }, drawn);
        }
    }

    [Fact]
    public void BlockedValueNeverComesByRuleOrByAny()
    {
        var random = new Randomizer(0, 3);
        random.randomRule.addBlock(2);
        var drawn = Enumerable.Range(0, 60).Select(i => random.getRandom(i % 2 == 0)).ToList();
        Assert.DoesNotContain(2, drawn);
        Assert.Equal(new[] { 0, 1, 3 }, drawn.Distinct().OrderBy(v => v));
    }

    [Fact]
    public void SemiRandomNeverGivesTheSameValueTwiceInARow()
    {
        var random = Randomizer.CreateRandomizer<SemiRandom>(0, 1, false);
        int last = random.getRandom();
        for (int i = 0; i < 50; i++)
        {
            int next = random.getRandom();
            Assert.NotEqual(last, next);
            last = next;
        }
    }

    [Fact]
    public void AnyValueMayRepeatWhereTheRuleWouldNot()
    {
        var random = new Randomizer(new int[2], true);
        var drawn = Enumerable.Range(0, 40).Select(_ => random.getRandom()).ToList();
        Assert.Contains(drawn.Zip(drawn.Skip(1)), pair => pair.First == pair.Second);
        Assert.All(drawn, v => Assert.InRange(v, 0, 1));
    }

    [Fact]
    public void TimeCalculatorScalesTimeWithDistance()
    {
        var calculator = new TimeCalculator(new Vector3(0, 0), new Vector3(4, 0), 2);
        Assert.Equal(3f, calculator.calcTime(6));
        Assert.Equal(1f, calculator.calcTime(new Vector3(1, 1), new Vector3(1, 3)));
    }

    [Fact]
    public void TweenCallbackHelperHandsOnTheGivenObjectOrItsOwn()
    {
        Engine.Reset();
        var owner = new GameObject("helper");
        var other = new GameObject("other");
        var helper = owner.AddComponent<TweenCallbackHelper>();
        var received = new List<GameObject>();
        helper.TweenEventGameObject += received.Add;
        owner.transform.DOMove(new Vector3(2, 0), 0.5f).OnComplete(() => helper.dispatchWithGameObject(null));
        owner.transform.DOMove(new Vector3(2, 0), 0.2f).SetDelay(0.5f).OnComplete(() => helper.dispatchWithGameObject(other));
        for (int i = 0; i < 20; i++) Engine.Step(0.02f);
        Assert.Empty(received);
        for (int i = 0; i < 45; i++) Engine.Step(0.02f);
        Assert.Equal(new[] { owner, other }, received);
        Assert.Equal(2f, owner.transform.position.x, 3);
    }
}
