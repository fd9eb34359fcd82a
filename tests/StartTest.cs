using System.IO;
using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void J1_StartShowsMainScreenAndDrawerWithSavedCoins()
    {
        Seed("FingerSpinnerCoin\ti\t1234\n");
        Start();
        string screen = Show();
        Assert.Contains("MainGamePanel", screen);
        Assert.Contains("UpgradePanel", screen);
        Assert.Contains("CoinText \"1234\"", screen);
        Assert.True(File.Exists(Path.Combine(data, "Icon.png")));
        Assert.True(File.Exists(Path.Combine(data, "ShareImage.png")));
    }
}
