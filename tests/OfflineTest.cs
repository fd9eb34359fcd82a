/*
 * Checks that a saved quit time pays offline coins at start, and that collecting them clears the
 * reward panel for good.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class OfflineTest : GameTest
{
    [Fact]
    public void StartAMinuteAfterQuitPaysOfflineCoins()
    {
        Start();
        Assert.DoesNotContain("OfflineRewardPanel", Show());
        Engine.Quit();
        // The extra 5 seconds keep the whole-minute count at 10 while the test runs; level 3 pays
        // 4 a minute, giving 40.
        long quit = DateTime.Now.AddMinutes(-10).AddSeconds(-5).Ticks;
        Seed("FingerSpinnerOffLineStartTime\ts\t" + quit + "\nFingerSpinnerofflineCoinLevel\ti\t3\n");
        Start();
        string screen = Show();
        Assert.Equal("40", Printed.Text(screen, "Rewards"));
        Assert.Equal("40", Printed.Text(screen, "CollectCoinText"));
        Run("click Collect");
        Assert.Equal(40, Player.main.Coin);
        Assert.DoesNotContain("OfflineRewardPanel", Show());
        Start();
        Assert.DoesNotContain("OfflineRewardPanel", Show());
    }
}
