/*
 * Checks TimerManager's delay, repeat and countdown timers by stepping engine frames. The
 * constructor clears the static timers so none carry over from another test, then adds a fresh
 * TimerManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimerManagerTest : GameTest
{
    readonly List<string> calls = new List<string>();

    public TimerManagerTest()
    {
        Engine.Start(data);
        TimerManager.ClearTimer();
        new GameObject("Timer").AddComponent<TimerManager>();
    }

    void Seconds(float s)
    {
        // Steps 60 frames per second of timer time; rounding makes 59/60 exactly 59 frames.
        for (int i = 0; i < (int)System.Math.Round(s * 60); i++) Engine.Frame();
    }

    [Fact]
    public void DelayOnceRepeatEveryIntervalSameKeyReplacesDestroyStops()
    {
        TimerManager.AddDelayTimer("d", 1, a => calls.Add("d" + a[0]), 7);
        TimerManager.AddTimerRepeat("r", 0.5f, a => calls.Add("r"), null);
        TimerManager.AddDelayTimer("x", 1, a => calls.Add("old"));
        TimerManager.AddDelayTimer("x", 1.5f, a => calls.Add("new"));
        // At 59 frames only the 0.5 s repeat has fired; the 60th frame fires d with its argument
        // 7, plus the second repeat.
        Seconds(59 / 60f);
        Assert.Equal(new[] { "r" }, calls);
        Seconds(1 / 60f);
        Assert.Equal(new[] { "r", "d7", "r" }, calls);
        Seconds(1);
        // The second x timer replaces the first under the same key, so only new fires, at 1.5 s.
        Assert.Equal(new[] { "r", "d7", "r", "r", "new", "r" }, calls);
        TimerManager.Destroy("r");
        Seconds(2);
        Assert.Equal(6, calls.Count);
    }

    [Fact]
    public void CountDownCallsEachSecondDownToZeroThenStops()
    {
        TimerManager.AddTimerCount("c", 3, (n, a) => calls.Add(n.ToString()), null);
        Seconds(1);
        Assert.Equal(new[] { "2" }, calls);
        Seconds(4);
        // Counting from 3, the timer reports 2, 1 and 0, one per second, then nothing more.
        Assert.Equal(new[] { "2", "1", "0" }, calls);
    }
}
