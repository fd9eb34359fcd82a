/*
 * Checks Player's reward rules directly on Player.main after a normal start: the order of unlocked
 * custom parts, the hourly reward box timer, and the speed and resistance formulas by level.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerRewardRulesTest : GameTest
{
    [Fact]
    public void GetNextReward_UnlocksA_B_C_InTurn_AndEndsAt20Each()
    {
        Start();
        Player p = Player.main;
        var rewards = new List<string>();
        for (int i = 0; i < 4; i++) rewards.Add(p.GetNextReward());
        // Each call unlocks the next part of A, then B, then C, in turn, so the fourth call
        // returns A's second part.
        Assert.Equal(new[] { "CustomSpinner/A/center_4001a", "CustomSpinner/B/knees_3001a", "CustomSpinner/C/legs_2001a",
            "CustomSpinner/A/center_4002a" }, rewards);
        p.UnLockA = 20; p.UnLockB = 19; p.UnLockC = 20;
        Assert.Equal("CustomSpinner/B/knees_3020a", p.GetNextReward());
        // With A and C full, the call after B's 20th part returns an empty string and leaves B at
        // 20.
        Assert.Equal("", p.GetNextReward());
        Assert.Equal(20, p.UnLockB);
    }

    [Fact]
    public void CheckBoxReady_AtOnceTheFirstTime_ThenAfterTheHour_WhileBoxesRemain()
    {
        Start();
        Player p = Player.main;
        Assert.True(p.CheckHaveNextBox());
        Assert.True(p.CheckBoxReady());
        p.SetNextBoxTime();
        Assert.False(p.CheckBoxReady());
        Assert.InRange(p.GetLeftTime(), 3590, 3600);
        // Writing a time one second in the past and reloading makes the box ready without waiting
        // an hour.
        PlayerPrefs.SetString("FingerSpinnerNextOpenBoxTime", System.DateTime.Now.AddSeconds(-1).Ticks.ToString());
        p.LoadData();
        Assert.True(p.CheckBoxReady());
        p.UnLockA = 20; p.UnLockB = 20; p.UnLockC = 19;
        Assert.True(p.CheckHaveNextBox());
        p.UnLockC = 20;
        Assert.False(p.CheckHaveNextBox());
        // With all three at 20 there is no next box, and the box is not ready even though its time
        // has passed.
        Assert.False(p.CheckBoxReady());
    }

    [Fact]
    public void MaxSpeedAndResistance_FollowTheirFormulas()
    {
        Start();
        Player p = Player.main;
        // These match 21 + level * (level - 1) / 2, so level 10 gives 21 + 45 = 66.
        int[] speeds = { 21, 22, 24, 27, 31 };
        for (int level = 1; level <= 5; level++)
        {
            p.MaxSpeedLevel = level;
            Assert.Equal(speeds[level - 1], p.maxSpeed);
        }
        p.MaxSpeedLevel = 10;
        Assert.Equal(66, p.maxSpeed);

        // y=0.05-0.04*log2(x/10+1)：每级都降低
        float last = 1;
        for (int level = 1; level <= 10; level++)
        {
            p.ResistanceLevel = level;
            Assert.Equal(0.05f - 0.04f * Mathf.Log(level / 10f + 1, 2), p.resistance, 5);
            Assert.True(p.resistance < last);
            last = p.resistance;
        }
        // At level 10, log2(2) is 1, so resistance ends at 0.05 - 0.04 = 0.01.
        Assert.Equal(0.01f, p.resistance, 5);
    }
}
