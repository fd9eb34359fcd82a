/*
 * Checks Player's coin rate, video reward and offline reward rules by setting Player.main fields
 * and PlayerPrefs directly.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerRulesTest : GameTest
{
    [Fact]
    public void CoinRateFromRecordAndVideoCoins()
    {
        Start();
        var p = Player.main;
        int[] record = { 1, 24, 25, 49, 50, 99, 100, 200, 400 };
        // The rate doubles at 25, 50, 100 and each later doubling of the record, and every video
        // reward listed is 50 times the rate.
        int[] rate = { 1, 1, 2, 2, 4, 4, 8, 16, 32 };
        int[] video = { 50, 50, 100, 100, 200, 200, 400, 800, 1600 };
        for (int i = 0; i < record.Length; i++)
        {
            p.HighScore = record[i];
            Assert.Equal((rate[i], video[i]), (p.coinRate, p.GetVedioCoin()));
        }
    }

    [Fact]
    public void OfflineCoinsArePerMinuteRateCappedAtADay()
    {
        Start();
        var p = Player.main;
        // The extra 5 seconds keep the count at 90 whole minutes, so level 2 pays 2 a minute for
        // 180.
        PlayerPrefs.SetString("FingerSpinnerOffLineStartTime", DateTime.Now.AddMinutes(-90).AddSeconds(-5).Ticks.ToString());
        p.OfflineCoinLevel = 2;
        Assert.Equal(90 * 2, p.GetOffLineRewardCoin());
        PlayerPrefs.SetString("FingerSpinnerOffLineStartTime", DateTime.Now.AddDays(-3).Ticks.ToString());
        p.OfflineCoinLevel = 1;
        // Three days are capped at 1440 minutes, one day; level 5 pays 12 a minute, so 17280.
        Assert.Equal(1440, p.GetOffLineRewardCoin());
        p.OfflineCoinLevel = 5;
        Assert.Equal(1440 * 12, p.GetOffLineRewardCoin());
    }
}
