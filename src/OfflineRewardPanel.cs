/*
 * Shows an offline coin reward given as the first open parameter. Collect adds it to the player's
 * coins, closes the panel, plays the coin animation on the main panel when that panel exists, and
 * saves.
 */
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// 离线收益界面
/// </summary>
public class OfflineRewardPanel : PanelLogic
{
    public OfflineRewardPanel() : base("OfflineRewardPanel")
    {
    }

    protected override void OnInit()
    {

    }

    protected override void OnOpen(object[] showParams)
    {
        coin = (int)showParams[0];
        BindText("Rewards", coin.ToString());
        BindText("CollectCoinText", coin.ToString());
        BindButton("Collect",Collect);
    }

   int coin;

    void Collect()
    {
        SoundControl.Instance.PlaySound("coin_collect_click", 1);
        Player.main.Coin += coin;
        HideSelf();
        MainGamePanel mg = UIManager.GetPanelScript<MainGamePanel>();
        if (mg != null)
        {
            // Twenty coins fly in, and the counter catches up through TweenCoinText once one
            // lands.
            mg.PlayCoinGetAni(MainGamePanel.CoinNum.normal);
        }
        Player.main.SaveData();
    }

}
