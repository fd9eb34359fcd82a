/*
 * Exercises the skin list, the custom spinner builder and the hourly reward box through the
 * printed screen. Skin lists are LoopScroll objects, so the tests drag them to bring cells into
 * view before clicking a SpriImage. They then read the chosen sprites back from MainGamePanel,
 * CustonClothPanel and SelectCustomRoot. The custom test also spins the custom spinner and checks
 * that drag slows it to a stop. The reward box countdown follows the wall clock, so one test
 * sleeps in real time.
 */
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkinTest : GameTest
{
    static string Sprite(string parent, string child)
    {
        // Returns the sprite name of the Image on the named child of the named on-screen object.
        return GameHost.Find(parent).FindChild<Image>(child).sprite.name;
    }

    [Fact]
    public void LevelUpUnlocksTheNextSkinAndChoosingSkinsChangesTheSpinner()
    {
        Seed("FingerSpinnerExp\ti\t45\n");
        Start();
        Run("click SpinnerClothTab");
        // 45 experience shows as 0.90 on the bar, so one level takes 50.
        Assert.Contains("ExpSlider =0.90", Show());
        Assert.DoesNotContain("LevelBtn", Show());
        Player.main.Exp += 10;//结算时加经验
        // 45 + 10 reads back as 50, so the test expects experience to stop at a full bar, which
        // then gives way to the level button.
        Assert.Equal(50, Player.main.Exp);
        Assert.DoesNotContain("ExpSlider", Show());

        Run("click LevelBtn");
        Assert.Contains("LEVEL 2", Show());
        // After levelling up, cell 1 shows the unlock animation and cell 2 is still locked.
        Assert.Matches(" 1\r?\n +UnLockAni\r?\n +2\r?\n +Locked", Show());
        float angle = GameHost.Find("UnLockAni").transform.eulerAngles.z;
        Run("wait 0.5");
        // The unlock animation rotates, so its z angle changes within half a second.
        Assert.NotEqual(angle, GameHost.Find("UnLockAni").transform.eulerAngles.z);
        Run("wait 0.6");
        // By 1.1 s the animation is gone and cell 1 shows spinner02a.
        Assert.Matches(" 1\r?\n +SpriImage \\[Spinners/spinner02a\\]", Show());
        Assert.DoesNotContain("UnLockAni", Show());

        Run("drag LoopScroll -200", "click SpriImage");
        // Choosing a skin sets the slow sprite to its a image and the fast sprite to its b image.
        Assert.Equal("Spinners/spinner02a", Sprite("MainGamePanel", "SlowMain"));
        Assert.Equal("Spinners/spinner02b", Sprite("MainGamePanel", "FastMain"));
        Assert.Null(GameHost.Find("CustomRoot"));

        // 40个皮肤，拖到最后都锁着
        Run("drag LoopScroll -6000");
        Assert.Matches(" 39\r?\n +Locked\r?\n", Show());
        Assert.DoesNotContain(" 40\n", Show().Replace("\r", ""));

        Run("click SelectCustom");
        Assert.NotNull(GameHost.Find("CustomRoot"));
        Assert.Equal("CustomSpinner/Base/body_6000a", Sprite("MainGamePanel", "SlowMain"));
        Assert.Equal("CustomSpinner/Base/body_6000b", Sprite("MainGamePanel", "FastMain"));
    }

    [Fact]
    public void CustomPartsDressAndSpinTheCustomSpinner()
    {
        Seed("FingerSpinnerUnLockALevel\ti\t2\n");
        Start();
        Run("click SpinnerClothTab", "click SelectCustom", "click OpenCustomPanel");
        Assert.DoesNotContain("UpgradePanel", Show());
        Run("drag LoopScroll -1000");
        Assert.Matches("body_6004a\\]\r?\n +Back", Show());

        Run("click SpinnerClothTabA");
        string screen = Show();
        Assert.Matches("Active\r?\n +SpinnerClothTabB", screen);
        // Only center_4002a, the second A part, is unlocked; the cell after it is locked.
        Assert.Matches("center_4002a\\]\r?\n +SpriRoot\r?\n +Locked", screen);
        Run("drag LoopScroll -200", "click SpriImage");
        Assert.Equal("CustomSpinner/A/center_4001a", Sprite("CustonClothPanel", "A"));
        Run("drag LoopScroll -5000");
        // The A list holds 21 cells.
        Assert.Equal(21, GameHost.Find("LoopScroll").GetComponent<LoopScrollRect>().totalCount);
        Assert.Matches("SpriRoot\r?\n +Locked\r?\n +Back", Show());

        // 按住CloseUpgrate滑动，松手后受阻力慢慢停下
        Transform main = GameHost.Find("Main").transform;
        Run("press CloseUpgrate 500 900", "move 200 900 10", "release");
        float a = main.eulerAngles.z;
        Run("wait 0.02");
        // This is the angle change over one 0.02 s wait just after release. Two seconds later the
        // change must be at least a degree smaller yet above 0.01, and six seconds after that it
        // must be 0.
        float fast = Mathf.Abs(main.eulerAngles.z - a);
        Run("wait 2");
        a = main.eulerAngles.z;
        Run("wait 0.02");
        Assert.InRange(Mathf.Abs(main.eulerAngles.z - a), 0.01f, fast - 1);
        Run("wait 6");
        a = main.eulerAngles.z;
        Run("wait 0.1");
        Assert.Equal(a, main.eulerAngles.z);

        Run("click Back", "click SpinnerClothTab");
        Assert.Equal("CustomSpinner/A/center_4001a", Sprite("MainGamePanel", "A"));
        // Leaving the builder carries the chosen A part to both the main panel and the custom
        // selection.
        Assert.Equal("CustomSpinner/A/center_4001a", Sprite("SelectCustomRoot", "A"));
    }

    [Fact]
    public void RewardBoxUnlocksTheNextPartHourly()
    {
        Start();
        Run("click SpinnerClothTab", "click OpenBox");
        string screen = Show();
        Assert.Contains("rewardA [CustomSpinner/A/center_4001a]", screen);
        Assert.Contains("Timer \"59:59\"", screen);
        // Opening the box already counts the first A part as unlocked.
        Assert.Equal(1, Player.main.UnLockA);
        Run("click OpenBoxbtn");
        Assert.Equal("OpenBagAnimation", GameHost.Find("OpenBox").GetComponent<Animator>().playing);
        Assert.DoesNotContain("OpenBoxbtn", Show());
        Run("wait 2.2");
        Assert.DoesNotContain("OpenBox", Show());
        // The countdown follows the system clock, as the ticks in FingerSpinnerNextOpenBoxTime
        // show, so engine waits alone would not move it.
        Thread.Sleep(1100);
        Run("wait 1");
        Assert.Matches("Timer \"59:5[0-8]\"", Show());

        Run("click SpinnerClothTabA");
        Assert.Matches("center_4001a\\]\r?\n +SpriRoot\r?\n +Locked", Show());
        Run("click Back", "click SpinnerClothTab");
        // The next box is not ready within the hour, so OpenBox stays hidden.
        Assert.DoesNotContain("OpenBox", Show());

        Player.main.UnLockA = Player.main.UnLockB = Player.main.UnLockC = 20;
        Run("click OpenCustomPanel");
        // With all parts at 20 no further box exists and no timer is shown.
        Assert.DoesNotContain("Timer", Show());
    }
}
