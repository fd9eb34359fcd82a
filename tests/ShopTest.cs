/*
 * Checks the start-up health notice, the recharge shop opened from the coin counter, and the panel
 * shown after a new record above 100.
 */
using UnityEngine;
using Xunit;

public class ShopTest : GameTest
{
    [Fact]
    public void HealthNoticeShownAtStartGoneAfterThreeSeconds()
    {
        Start();
        Assert.Contains("HealthPanel", Show());
        // The notice must still be up at 2.9 s and gone at 3.0 s.
        Run("wait 2.9");
        Assert.Contains("HealthPanel", Show());
        Run("wait 0.1");
        Assert.DoesNotContain("HealthPanel", Show());
    }

    [Fact]
    public void CoinCounterOpensShopThatPausesAndSellsOnlyPaidPacks()
    {
        Start();
        Run("click CoinTarget");
        Assert.Contains("RechargePanel", Show());
        // The shop pauses the game by setting the time scale to 0 until GoOn closes it.
        Assert.Equal(0, Time.timeScale);
        Run("click Coin0");
        // Without BillingStub.PaidForTests, buying a pack adds nothing.
        Assert.Equal(0, Player.main.Coin);
        Run("click GoOn");
        Assert.DoesNotContain("RechargePanel", Show());
        Assert.Equal(1, Time.timeScale);
        BillingStub.PaidForTests = true;
        Run("click CoinTarget", "click Coin2", "wait 3");
        string screen = Show();
        Assert.Equal(30000, Player.main.Coin);
        Assert.Equal("30000", Printed.Text(screen, "CoinText"));
        Assert.DoesNotContain("RechargePanel", screen);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NewRecordAboveHundredOpensGoToPanelWhoseCollectOpensShopLink()
    {
        Start();
        Run("press MainGamePanel 500 900", "move 300 900 10", "release");
        var panel = UIManager.GetPanelScript<MainGamePanel>();
        // Forcing speed to 5000 for half a second pushes the score past 100; setting it to 0 then
        // ends the game.
        panel.speed = 5000;
        Run("wait 0.5");
        panel.speed = 0;
        Run("wait 1");
        string screen = Show();
        Assert.Contains("GoToPanel", screen);
        Assert.Equal("新纪录 " + Player.main.HighScore, Printed.Text(screen, "ShowText"));
        Assert.True(Player.main.HighScore > 100);
        // Two Collect clicks are needed before an OpenURL line appears in the host output.
        Run("click Collect", "click Collect");
        Assert.Contains("OpenURL: https://s.click.taobao.com/", output.ToString());
    }
}
