// Stand-in for the ad and billing SDK (BelviNia TJ SDK, Zalmelio, DalbetoIap): ads are always ready and only logged,
// a rewarded video always plays to its end, billing always answers unpaid unless tests set BillingStub.PaidForTests.
using System;
using System.Collections;
using UnityEngine;

/// <summary>Test-only switch: only code under tests/ may set it; the game and host never do.</summary>
public static class BillingStub
{
    public static bool PaidForTests;
}

public class ZalmelioComtroller
{
    public static ZalmelioComtroller instance;
    public Transform zalmelioIcon = new GameObject("ZalmelioIcon").transform;

    public IEnumerator ChanckStateIcon() { yield break; }
}

public static class DalbetoIap
{
    public static void iosBuy(int id, Action<int, bool, string> cb)
    {
        Debug.Log("SDK iosBuy " + id);
        cb(id, BillingStub.PaidForTests, "");
    }

    public static void iosRestore(int id, Action<int, bool, string> cb)
    {
        Debug.Log("SDK iosRestore " + id);
        cb(id, BillingStub.PaidForTests, "");
    }
}

namespace BelviNia.TJAndroid
{
    using BelviNia.TJAndroid.Ads;
    using BelviNia.TJIOS;

    public class TJSDKBase
    {
        public static readonly TJSDKBase Instance = new TJSDKBase();

        public void Setup()
        {
            Debug.Log("SDK Setup");
            TjminiComtroller.instance = new TjminiComtroller();
            ZalmelioComtroller.instance = new ZalmelioComtroller();
        }

        public bool IsInsertReady() { return true; }
        public void ShowInsert() { Debug.Log("SDK ShowInsert"); }
        public bool IsIncentReady() { return true; }

        public void ShowIncent(Action<bool> cb)
        {
            Debug.Log("SDK ShowIncent");
            cb(true);
        }

        public void ShowBanner() { Debug.Log("SDK ShowBanner"); }

        public void PayAndroid(string amount, string productName, string outTradeNo, Action<bool> cb)
        {
            Debug.Log("SDK PayAndroid " + amount + " " + productName);
            cb(BillingStub.PaidForTests);
        }

        public void QuitGame() { Application.Quit(); }

        public void SetAdLocCallBack(Action cb) { cb(); }

        public AdLocation.AdLocState GetAdLocState() { return AdLocation.AdLocState.Open; }
    }
}

namespace BelviNia.TJAndroid.Ads
{
    public static class AdLocation
    {
        public enum AdLocState { Open, Close }

        public static float miniAdsValue;
    }
}

namespace BelviNia.TJIOS
{
    public class TjminiComtroller
    {
        public static TjminiComtroller instance;

        public void StartShow() { Debug.Log("SDK TjminiComtroller.StartShow"); }
        public IEnumerator ChanckStateIcon() { yield break; }
    }
}

namespace BelviNia.TJAndroid.ZalmeLioAd
{
    public enum ADTYPE { icon }

    public class TJMain
    {
        public static readonly TJMain Instance = new TJMain();

        public void FreshAdData(ADTYPE type) { Debug.Log("SDK FreshAdData " + type); }
    }
}
