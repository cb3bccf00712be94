/*
 * Unit tests for the EduUtils helpers: the Randomizer and its rules, TimeCalculator,
 * TweenCallbackHelper driven by DOTween moves, the SoundManager layers and FadeScreen. Tests that
 * make scene objects call Engine.Reset first, so that objects from earlier tests are gone, and
 * then advance the clock with Engine.Step or Play.Wait.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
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
            // Sorting five draws over 3..7 must give each value exactly once, and three rounds
            // check that this still holds once a full set has been used up.
            var drawn = Enumerable.Range(0, 5).Select(_ => random.getRandom()).OrderBy(v => v);
            Assert.Equal(new[] { 3, 4, 5, 6, 7 }, drawn);
        }
    }

    [Fact]
    public void BlockedValueNeverComesByRuleOrByAny()
    {
        var random = new Randomizer(0, 3);
        random.randomRule.addBlock(2);
        // Even draws pass true and odd draws pass false, so both draw paths are used; across the
        // 60 draws the test expects all of 0, 1 and 3.
        var drawn = Enumerable.Range(0, 60).Select(i => random.getRandom(i % 2 == 0)).ToList();
        Assert.DoesNotContain(2, drawn);
        Assert.Equal(new[] { 0, 1, 3 }, drawn.Distinct().OrderBy(v => v));
    }

    [Fact]
    public void SemiRandomNeverGivesTheSameValueTwiceInARow()
    {
        // With the range 0..1 there are only two values, so never repeating means the draws
        // strictly alternate.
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
        // Zip pairs each draw with the next one; one equal pair in 40 draws shows that repeats are
        // allowed.
        Assert.Contains(drawn.Zip(drawn.Skip(1)), pair => pair.First == pair.Second);
        Assert.All(drawn, v => Assert.InRange(v, 0, 1));
    }

    [Fact]
    public void TimeCalculatorScalesTimeWithDistance()
    {
        // 4 units take 2 seconds, so 6 units take 3, and the 2 units from (1,1) to (1,3) take 1.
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
        // The first move ends at 0.5 s; the second waits 0.5 s and then runs for 0.2 s, ending at
        // 0.7 s. The 20 steps reach 0.4 s, before either end, and the 45 more reach 1.3 s, after
        // both, so the null handed over first comes back as the owner.
        owner.transform.DOMove(new Vector3(2, 0), 0.5f).OnComplete(() => helper.dispatchWithGameObject(null));
        owner.transform.DOMove(new Vector3(2, 0), 0.2f).SetDelay(0.5f).OnComplete(() => helper.dispatchWithGameObject(other));
        for (int i = 0; i < 20; i++) Engine.Step(0.02f);
        Assert.Empty(received);
        for (int i = 0; i < 45; i++) Engine.Step(0.02f);
        Assert.Equal(new[] { owner, other }, received);
        Assert.Equal(2f, owner.transform.position.x, 3);
    }

    [Fact]
    public void SoundManagerPlaysAtTheLayersVolumeAndTellsWhenASoundEnds()
    {
        Engine.Reset();
        SoundManager.reset();
        var manager = SoundManager.getInstance();
        // 1000 samples at 1000 Hz make the voice one second long and the music five, so the voice
        // ends between the two waits, at 0.5 s and 1.1 s.
        var voice = manager.addSound(AudioClip.Create("voice", 1000, 1, 1000, false), SoundMainType.VOICE);
        var music = manager.addSound(AudioClip.Create("music", 5000, 1, 1000, false), "BACKGROUND");
        manager.getLayerByName("BACKGROUND").Volume = 0.5f;
        AudibleSound ended = null;
        voice.Play().SoundComplete += sound => ended = sound;
        AudibleSound background = manager.Play(music);
        // A sound starts at its layer's volume, and the later layer change is expected to reach
        // the source that is already playing.
        Assert.Equal(0.5f, background.Source.volume);
        Play.Wait(0.5f);
        Assert.True(manager.IsPlaying(voice));
        Assert.Null(ended);
        manager.getLayerByName("BACKGROUND").Volume = 0.125f;
        Play.Wait(0.6f);
        Assert.False(manager.IsPlaying(voice));
        Assert.Same(voice, ended.Clip);
        Assert.Equal(0.125f, background.Source.volume);
        manager.StopAll();
        Assert.False(manager.IsPlaying(music));
    }

    [Fact]
    public void FadeScreenIsCoveredAtFadeInAndUncoveredAtFadeOut()
    {
        Engine.Reset();
        // Starting INVISIBLE means the sprite's alpha is 0.
        var fade = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
        var sprite = fade.GetComponent<SpriteRenderer>();
        Assert.Equal(0f, sprite.color.a);
        var seen = new List<(FadeState, float)>();
        fade.FadeEvent += (target, state) => seen.Add((state, sprite.color.a));
        fade.FadeInOut(0.4f, 0.2f);
        Play.Wait(1);
        // The fade is expected to report FADE_IN with the sprite fully covered, then FADE_OUT with
        // it clear, all within one second.
        Assert.Equal(new[] { (FadeState.FADE_IN, 1f), (FadeState.FADE_OUT, 0f) }, seen);
    }
}
