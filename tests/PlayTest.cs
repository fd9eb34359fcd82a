/*
 * Plays the main spinner game through press, move and release commands and reads results back from
 * the printed screen. Printed pulls an object's quoted text out of that screen. The tests use it
 * to check swipe counts, speed, score, the game-over panel, coin collection and the save made on
 * quitting. The speed checks expect each second of waiting to lower Panel.speed by 120 times
 * Player.main.resistance until it reaches 0.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Reads one object's text from a printed screen.</summary>
public static class Printed
{
    public static string Text(string screen, string name)
    {
        // The name goes into the pattern unescaped, and the word boundary keeps it from matching
        // the tail of a longer name such as CollectCoinText; with no match the empty group gives
        // an empty string.
        return Regex.Match(screen, "\\b" + name + " \"([^\"]*)\"").Groups[1].Value;
    }

    public static int Number(string screen, string name)
    {
        // An absent object yields an empty string, which int.Parse rejects with a FormatException.
        return int.Parse(Text(screen, name));
    }
}

public class PlayTest : GameTest
{
    /// <summary>
    /// Press lands on the main panel at (500, 900), and Sweep moves 200 pixels left in 10 steps,
    /// which counts as one swipe.
    /// </summary>
    const string Press = "press MainGamePanel 500 900", Sweep = "move 300 900 10";

    MainGamePanel Panel { get { return UIManager.GetPanelScript<MainGamePanel>(); } }

    [Fact]
    public void SwipesSpinScoreAndEndTheGame()
    {
        Start();
        // A press and release without movement must not start a game.
        Run(Press, "release");
        Assert.DoesNotContain("LeftSwap", Show());
        Run(Press, Sweep, "release");
        string screen = Show();
        Assert.Contains("LeftSwap \"剩余滑动次数：4\"", screen);
        // Speed is displayed as speed times 7, truncated to an int.
        Assert.Equal((int)(Panel.speed * 7), Printed.Number(screen, "SpeedText"));
        for (int i = 3; i >= 0; i--)
        {
            Run(Press, Sweep, "release");
            Assert.Equal(i > 0 ? "剩余滑动次数：" + i : "完成", Printed.Text(Show(), "LeftSwap"));
        }
        float before = Panel.speed;
        // Keeping speed above 120 * resistance plus a margin of 10 means one second of drag cannot
        // reach zero and spoil the equality below.
        Assert.True(before > 10 + 120 * Player.main.resistance);
        Run("wait 1");
        Assert.Equal(before - 120 * Player.main.resistance, Panel.speed, 2);
        screen = Show();
        int score = Printed.Number(screen, "ScoreText");
        Assert.True(score > 0);
        Assert.Equal((int)(Panel.speed * 7), Printed.Number(screen, "SpeedText"));
        float slider = float.Parse(Regex.Match(screen, "ScoreSlider =([0-9.]+)").Groups[1].Value);
        // The slider tracks score / 25; the window allows half a point below and 1.5 above the
        // score.
        Assert.InRange(slider * 25, score - 0.5f, score + 1.5f);
        // Bounded at 1000 waits of 0.05 s, so a spin that never stops fails on the next assertion
        // instead of hanging.
        for (int i = 0; i < 1000 && Panel.speed > 0; i++) Run("wait 0.05");
        Assert.Equal(0, Panel.speed);
        Assert.DoesNotContain("GameOverPanel", Show());
        // Game over appears only after a further half second once speed has reached 0.
        Run("wait 0.5");
        Assert.Contains("GameOverPanel", Show());
        Assert.True(Printed.Number(Show(), "CurrentScore") >= score);
    }

    [Fact]
    public void QuickOverEndsAGameThatCannotBeatTheRecord()
    {
        Seed("FingerSpinnerHighScore\ti\t1000\n");
        Start();
        // Five swipes use up the count; the loop below then waits until speed drops under 8 before
        // QuickOver is clicked.
        for (int i = 0; i < 5; i++) Run(Press, Sweep, "release");
        Assert.DoesNotContain("QuickOver", Show());
        for (int i = 0; i < 1000 && Panel.speed >= 8; i++) Run("wait 0.05");
        Run("click QuickOver");
        Assert.Equal(0, Panel.speed);
        Assert.Contains("GameOverPanel", Show());
        // Quick over leaves the seeded record of 1000 untouched.
        Assert.Equal(1000, Player.main.HighScore);
    }

    [Fact]
    public void GameOverShowsRecordAndCollectAddsCoins()
    {
        Start();
        // One 300-pixel swipe in 5 steps, followed by 8 seconds of waiting, brings the game to its
        // end.
        Run(Press, "move 200 900 5", "release", "wait 8");
        string screen = Show();
        int score = Printed.Number(screen, "CurrentScore");
        Assert.True(score > 1);
        // With no earlier record, the first score becomes the high score.
        Assert.Equal(score, Player.main.HighScore);
        Assert.Contains("HighScoreText", screen);
        Assert.Equal("最高： " + score, Printed.Text(screen, "HighScore"));
        Assert.Equal("x" + Player.main.coinRate, Printed.Text(screen, "CoinRate"));
        Assert.Equal(score * Player.main.coinRate, Printed.Number(screen, "CollectCoinText"));
        Run("click Collect", "wait 3");
        screen = Show();
        Assert.Equal(score * Player.main.coinRate, Player.main.Coin);
        Assert.Equal(Player.main.Coin, Printed.Number(screen, "CoinText"));
        Assert.DoesNotContain("GameOverPanel", screen);
        Assert.DoesNotContain("LeftSwap", screen);
        // Collected coins are already saved under FingerSpinnerCoin, not only on quit.
        Assert.Equal(Player.main.Coin, PlayerPrefs.GetInt("FingerSpinnerCoin"));
    }

    [Fact]
    public void VideoOnDrawerAndGameOverAddsVideoCoins()
    {
        Seed("FingerSpinnerHighScore\ti\t100\n");
        Start();
        // A record of 100 gives a video reward of 400, which is 50 times the coin rate of 8 from
        // PlayerRulesTest.
        Assert.Equal("400", Printed.Text(Show(), "VidioCoin"));
        Run("click GetCoinByVidio");
        Assert.Equal(400, Player.main.Coin);
        Run(Press, "move 200 900 5", "release", "wait 8");
        Assert.Contains("GameOverPanel", Show());
        Run("click GetCoinByVidio");
        Assert.Equal(800, Player.main.Coin);
    }

    [Fact]
    public void EscapeQuitsSavesAndNextStartRestores()
    {
        Start();
        var p = Player.main;
        p.Coin = 777;
        p.HighScore = 60;
        p.MaxSpeedLevel = 3;
        p.ResistanceLevel = 2;
        p.OfflineCoinLevel = 4;
        p.UnLockA = 2;
        p.customCloth.ClothA = "CustomSpinner/A/center_4002a";
        p.SpinSprite = "spinner03";
        Run("key escape");
        Assert.False(Engine.Running);
        Assert.Contains("FingerSpinnerOffLineStartTime", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
        Start();
        string screen = Show();
        Assert.Equal("777", Printed.Text(screen, "CoinText"));
        // A high score of 60 falls in the 50 to 99 band, which gives a coin rate of 4.
        Assert.Equal("x4", Printed.Text(screen, "CoinRate"));
        // The saved SpinSprite name is shown with an a suffix on the slow sprite.
        Assert.Contains("SlowMain [Spinners/spinner03a]", screen);
        p = Player.main;
        Assert.Equal((60, 3, 2, 4, 2), (p.HighScore, p.MaxSpeedLevel, p.ResistanceLevel, p.OfflineCoinLevel, p.UnLockA));
        Assert.Equal("CustomSpinner/A/center_4002a", p.customCloth.ClothA);
    }
}
