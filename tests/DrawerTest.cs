/*
 * Drives the upgrade drawer through host commands and the text that Show prints. Each tab opens
 * its module with one Active marker. Upgrades are bought from a seeded coin balance. The settings
 * tab toggles sound and ad removal, depending on BillingStub.PaidForTests. Each test starts the
 * game in its own folder via GameTest, then issues click and wait commands. Later assertions in a
 * test rely on the state left by earlier clicks, so the steps cannot be reordered.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DrawerTest : GameTest
{
    [Fact]
    public void TabsOpenTheDrawerOnTheirModuleAndCloseUpgrateClosesIt()
    {
        Start();
        // No close button before any tab is clicked means the drawer starts closed.
        Assert.DoesNotContain("CloseUpgrate", Show());
        foreach (string name in new[] { "SpinnerCloth", "MaxSpeed", "Resistance", "OfflineCoin", "Settings" })
        {
            Run("click " + name + "Tab", "wait 0.6");
            string screen = Show();
            Assert.Contains("CloseUpgrate", screen);
            // The Active marker is printed on the line right after the tab's own name, so the
            // pattern ties it to the tab just clicked.
            Assert.Matches(name + "Tab\r?\n +Active", screen);
            Assert.Contains(name + "Module", screen);
            // Exactly one Active line means every other tab has lost its marker.
            Assert.Single(Regex.Matches(screen, "^ +Active\r?$", RegexOptions.Multiline));
        }
        // 18:00到22:00之间倒数到22:00，否则隐藏
        Run("wait 1.1");
        // Whether the timer shows depends on the wall clock, so both outcomes are accepted. At
        // most four hours remain in the window, hence the 00 to 04 hour digits; at 18:00:00 it
        // reads 04:00:00.
        if (Player.main.CheckInPercent())
            Assert.Matches("PercentTimer \"0[0-4]:[0-5]\\d:[0-5]\\d\"", Show());
        else
            Assert.DoesNotContain("PercentTimer", Show());
        Run("click CloseUpgrate", "wait 0.6");
        Assert.DoesNotContain("CloseUpgrate", Show());
        // Closing clears every Active marker, not only the last tab's.
        Assert.Empty(Regex.Matches(Show(), "^ +Active\r?$", RegexOptions.Multiline));
    }

    [Fact]
    public void UpgradesSpendCoinsAndRaiseLevelsOnlyWhenAffordable()
    {
        // 60 coins is exactly 10 + 20 + 30, the three first-level costs bought below, which leaves
        // a balance of 0.
        Seed("FingerSpinnerCoin\ti\t60\n");
        Start();
        Run("click MaxSpeedTab");
        string screen = Show();
        Assert.Contains("MaxSpeedLevel \"陀螺强度 等级：<color=#FEF02DFF>1</color>", screen);
        Assert.Contains("MaxSpeedFrom \"1\"", screen);
        Assert.Contains("MaxSpeedTo \"2\"", screen);
        Assert.Contains("MaxSpeedNeedCoin \"10\"", screen);
        Run("click MaxSpeedUpgrade", "click ResistanceTab");
        Assert.Contains("ResistanceNeedCoin \"20\"", Show());
        Run("click ResistanceUpgrade", "click OfflineCoinTab");
        Assert.Contains("OfflineCoinNeedCoin \"30\"", Show());
        Run("click OfflineCoinUpgrade");
        screen = Show();
        Assert.Contains("OfflineCoinLevel \"离线金币 等级：<color=#FEF02DFF>2</color>", screen);
        Assert.Contains("OfflineCoinFrom \"2\"", screen);
        Assert.Contains("OfflineCoinTo \"4\"", screen);
        Assert.Contains("OfflineCoinNeedCoin2 \"240\"", screen);
        // Stripping carriage returns and appending a newline matches only the bare
        // OfflineCoinUpgrade line, so an InActive variant may still be printed.
        Assert.DoesNotContain("OfflineCoinUpgrade\n", screen.Replace("\r", ""));
        Assert.Equal(0, Player.main.Coin);
        Assert.Equal(22, Player.main.maxSpeed);
        // Resistance at level 2 is 0.05 - 0.04 * log2(2/10 + 1), compared to five decimals.
        Assert.Equal(0.05f - 0.04f * Mathf.Log(1.2f, 2), Player.main.resistance, 5);
        Assert.Equal(2, Player.main.OfflineCoinLevel);

        // 金币不够：只有灰按钮，点了也不变
        Run("click MaxSpeedTab", "click MaxSpeedUpgrade", "click MaxSpeedUpgradeInActive");
        Assert.Contains("no active button MaxSpeedUpgrade", output.ToString());
        screen = Show();
        Assert.Contains("MaxSpeedUpgradeInActive", screen);
        Assert.Contains("MaxSpeedNeedCoin2 \"80\"", screen);
        Assert.Equal(2, Player.main.MaxSpeedLevel);
        // 79 is one short of the 80 cost, so the active button must stay hidden.
        Player.main.Coin = 79;
        Assert.DoesNotContain("MaxSpeedUpgrade\n", Show().Replace("\r", ""));
    }

    int Sounds()
    {
        // Counts AudioSource components on the Launch object; the sound test uses this to see
        // whether selecting a skin adds one.
        return GameObject.Find("Launch").GetComponents<AudioSource>().Length;
    }

    [Fact]
    public void SoundSwitchesAndRemoveAdsAsksBilling()
    {
        Start();
        Run("click SettingsTab", "click SoundOping");
        Assert.Contains("SoundClosing", Show());
        Assert.DoesNotContain("SoundOping", Show());
        int sounds = Sounds();
        // With sound off, selecting the custom skin must not add an AudioSource; after sound is
        // switched back on, the same steps add exactly one.
        Run("click SpinnerClothTab", "click SelectCustom", "click SettingsTab");
        Assert.Equal(sounds, Sounds());
        Run("click SoundClosing", "click SpinnerClothTab", "click SelectCustom", "click SettingsTab");
        Assert.Contains("SoundOping", Show());
        Assert.Equal(sounds + 1, Sounds());

        Run("click CancelAD");
        // Without the paid flag the purchase is reported as BuyResult:1-False and the ad-removal
        // button stays as it was.
        Assert.Contains("BuyResult:1-False", output.ToString());
        Assert.Contains("CancelAD", Show());
        Assert.DoesNotContain("CancelADOver", Show());
        Assert.DoesNotContain("RecoverBuy", Show());
        BillingStub.PaidForTests = true;
        Run("click CancelAD");
        Assert.Contains("CancelADOver", Show());
        // Matching CancelAD followed by a newline rules out the bare button while still allowing
        // CancelADOver.
        Assert.DoesNotContain("CancelAD\n", Show().Replace("\r", ""));
        Assert.Equal(1, Player.main.CancelAd);
    }

    [Fact]
    public void RecoverBuyAfterPaidRestoreAtStart()
    {
        // Setting the paid flag before Start lets the start-up restore see a purchase, so settings
        // offer RecoverBuy instead of CancelAD.
        BillingStub.PaidForTests = true;
        Start();
        Run("click SettingsTab");
        Assert.Contains("RecoverBuy", Show());
        Assert.DoesNotContain("CancelAD", Show());
        Run("click RecoverBuy");
        Assert.Contains("CancelADOver", Show());
        Assert.DoesNotContain("RecoverBuy", Show());
    }
}
