/*
 * Pauses play by setting Time.timeScale to 0, which makes MainGamePanel.Update return early, and
 * binds buttons Coin0 to Coin5 to purchases through AdManager.ShopPay.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 充值界面
/// </summary>
public class RechargePanel : PanelLogic
{
    public RechargePanel() : base("RechargePanel")
    {
    }

    protected override void OnOpen(object[] showParams)
    {
        SetPauseState(true);
        for (int i = 0; i < 6; i++)
        {
            // Copying i gives each button's lambda its own index instead of the loop's final
            // value.
            int temp = i;
            BindButton("Coin" + i, () => { Recharge(temp); });
        }
    }

    protected override void OnInit()
    {
        BindButton("GoOn", () => { SetPauseState(false); });
    }

    protected override void OnClose(bool pushSelf)
    {
          // Time scale is restored here, since the GoOn branch of SetPauseState only hides the
          // panel.
          Time.timeScale = 1;
    }

    /// <summary>
    /// 设置暂停和显示
    /// </summary>
    /// <param name="isPause"></param>
    private void SetPauseState(bool isPause)
    {
        SoundControl.Instance.PlaySound("button_click", 1);
        if (isPause)
        {
          Time.timeScale = 0;
        }
        else
        {
            HideSelf();
        }
    }

    private void Recharge(int index)
    {
        AdManager.Instance.ShopPay(index, Player.main.GetMoneyByID(index), Player.main.GetCoinByID(index) + "金币");
    }
}
