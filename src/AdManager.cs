/*
 * Connects the game to the TJSDKBase ad and payment calls. Launch adds the component and calls
 * Init, which publishes Instance and shows a banner two seconds later. ShowAD and the mini-ad
 * coroutine decide what to show. Successful purchases and rewarded videos add coins to
 * Player.main, refresh the UI panels and save the player data.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using BelviNia.TJAndroid;
using BelviNia.TJAndroid.Ads;
using BelviNia.TJIOS;
public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Set in Init, not in Awake, so it stays null until Init has run; GameAddSet reads it through
    /// ShowTJAP.
    /// </summary>
    public static AdManager Instance;
    public enum AdType
    {
        Interstitial,
        Video,
        Incentivized,
        Banner,
    }
    public enum AwardType
    {
        Mine,
        Other,
        Both,
        Fee50,
        None,
    }




    /// <summary>
    /// Holds the shop index of the last purchase started. The pay callback and OnPayResult read it
    /// when they run, not when the purchase began.
    /// </summary>
    int payindex;
    static Action<bool> dn;

    /// <summary>
    /// Must be called once after AddComponent. The coroutine it starts waits 2 s and then shows the
    /// banner.
    /// </summary>
    public void Init()
    {
        Instance = this;
        StartCoroutine(waitAD());
    }
    void Awake()
    {
    }


    void Start()
    {
    }

    public void ShowTJAP()
    {
        // Starts the coroutine by its string name, so renaming ShowTjap would make this call do
        // nothing.
        StartCoroutine("ShowTjap");
    }

    IEnumerator ShowTjap()
    {
        yield return new WaitForSeconds(0.5f);
        // Only acts while the tjmini flag is 0; a shown interstitial sets it to 1.
        if (MainGamePanel.tjmini == 0)
        {
            // Range with int arguments excludes the max, so x is 1 to 9. For example, miniAdsValue
            // 0.3 gives 3, so values 1 to 3 (3 of 9 cases) show the mini panel; otherwise an
            // interstitial is shown if one is ready.
            int x = UnityEngine.Random.Range(1, 10);
            if (x <= AdLocation.miniAdsValue * 10f)
            {
                TjminiComtroller.instance.StartShow();
            }
            else if (TJSDKBase.Instance.IsInsertReady())
            {
                TJSDKBase.Instance.ShowInsert();
                StartCoroutine(TjminiComtroller.instance.ChanckStateIcon());
                MainGamePanel.tjmini = 1;
            }
            else
            {
                TjminiComtroller.instance.StartShow();
            }
        }
    }
    IEnumerator waitAD()
    {

        yield return new WaitForSeconds(2f);
        ShowAD(AdType.Banner, AwardType.Both);

    }



    //内购
    public void ShopPay(int index, float moneyAmount, string productName)
    {
        payindex = index;
        string TotalAmount = moneyAmount.ToString();

        // Concatenates the float and the name, so 6 and "Coins" give "6Coins".
        string outTradeNo = moneyAmount + productName;
        // On true, credits coins for payindex, closes the recharge panel if present, plays the
        // coin animation and saves. On false, it only logs.
        TJSDKBase.Instance.PayAndroid(TotalAmount, productName, outTradeNo, (b) =>
        {
            if (b)
            {
                LogSystem.Log("TJSDK  支付成功");
                Player.main.Coin += Player.main.GetCoinByID(payindex);
                RechargePanel Rp = UIManager.GetPanelScript<RechargePanel>();
                if (Rp != null)
                    Rp.HideSelf();
                MainGamePanel Mp = UIManager.GetPanelScript<MainGamePanel>();
                if (Mp != null)
                    Mp.PlayCoinGetAni(MainGamePanel.CoinNum.more);

                Player.main.SaveData();
            }
            else
            {
                LogSystem.Log("TJSDK  支付失败");
            }
        });
    }
    /// <summary>
    /// Same success path as the ShopPay callback, for a string result. "0" is success, "1" only
    /// logs, and any other string is ignored.
    /// </summary>
    public void OnPayResult(string result)
    {
        if ("0" == result)
        {
            LogSystem.Log("TJSDK  支付成功");
            Player.main.Coin += Player.main.GetCoinByID(payindex);
            RechargePanel Rp = UIManager.GetPanelScript<RechargePanel>();
            if (Rp != null)
                Rp.HideSelf();
            MainGamePanel Mp = UIManager.GetPanelScript<MainGamePanel>();
            if (Mp != null)
                Mp.PlayCoinGetAni(MainGamePanel.CoinNum.more);

            Player.main.SaveData();
        }
        else if ("1" == result)
        {
            LogSystem.Log("TJSDK  支付失败");
        }

    }




    public void ShowAD(AdType adType, AwardType awardType)
    {

        // Interstitial and Incentivized do nothing when the SDK reports not ready. Enum values
        // with no case here show nothing.
        switch (adType)
        {
            case AdType.Interstitial:
                if (TJSDKBase.Instance.IsInsertReady())
                {
                    TJSDKBase.Instance.ShowInsert();
                }
                break;
            case AdType.Incentivized:

                if (TJSDKBase.Instance.IsIncentReady())
                {
                    TJSDKBase.Instance.ShowIncent((b) =>
                    {
                        // Coins are granted only when the callback reports true, meaning the video
                        // counts as completed.
                        if (b == true)
                        {
                            Player.main.Coin += Player.main.GetVedioCoin();
                            MainGamePanel Mp = UIManager.GetPanelScript<MainGamePanel>();
                            if (Mp != null)
                            {
                                Mp.PlayCoinGetAni(MainGamePanel.CoinNum.more);
                            }
                            Player.main.SaveData();
                        }


                    });

                }

                break;


            case AdType.Banner:
                TJSDKBase.Instance.ShowBanner();

                break;


        }
    }

    public void HideBanner()
    {

    }

    public void DestroyBanner()
    {

    }
    public bool IsAvailable(AdType adType)
    {
        return false;
    }
    public void ExitGame()
    {
    }


}
