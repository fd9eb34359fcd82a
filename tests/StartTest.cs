/*
 * Checks what a fresh start shows and writes, and that the launch interstitial ad is shown once
 * even when its registration runs twice.
 */
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void StartShowsMainScreenAndDrawerWithSavedCoins()
    {
        Seed("FingerSpinnerCoin\ti\t1234\n");
        Start();
        string screen = Show();
        Assert.Contains("MainGamePanel", screen);
        Assert.Contains("UpgradePanel", screen);
        Assert.Contains("CoinText \"1234\"", screen);
        // Start writes Icon.png and ShareImage.png into the test's data folder.
        Assert.True(File.Exists(Path.Combine(data, "Icon.png")));
        Assert.True(File.Exists(Path.Combine(data, "ShareImage.png")));
    }

    [Fact]
    public void LaunchAdShowsOneInterstitialOnce()
    {
        // tjmini is static and survives between tests, so it is reset before starting.
        MainGamePanel.tjmini = 0;
        Start();
        Run("wait 1");
        Assert.Equal(1, MainGamePanel.tjmini);
        Assert.Single(Regex.Matches(output.ToString(), "SDK ShowInsert"));
        // 第二次屏蔽回调：再走一遍 GameAddSet.Start 的注册，SDK 替身随即回调
        typeof(GameAddSet).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(GameAddSet.instance, null);
        Run("wait 1");
        // Re-running the registration must not produce a second ShowInsert line in the output.
        Assert.Single(Regex.Matches(output.ToString(), "SDK ShowInsert"));
    }
}
