/*
 * Keeps the player's saved progress and settings, loaded from PlayerPrefs in the constructor and
 * written back only when SaveData is called. Every property setter stores its value and raises its
 * own UserDelegate with it, and several also recompute a derived field: Level sets maxExp,
 * HighScore sets coinRate and nextRate, MaxSpeedLevel sets maxSpeed and ResistanceLevel sets
 * resistance. One shared instance lives in Player.main, created by Init. The class also computes
 * offline and video coin rewards, hands out custom parts from timed boxes, pushes a once-a-tick
 * countdown to the next box through nextTimerDelegate, and handles ad-removal purchases.
 */
using System;
using System.Text;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using System.Globalization;

/// <summary>
/// 玩家类
/// </summary>
public class Player
{
    /// <summary>
    /// Each UserDelegate below is raised by its matching setter with the freshly stored value;
    /// cancelDelegate and soundChandeDelegate serve CancelAd and SoundOpen, and nextTimerDelegate
    /// carries the box countdown.
    /// </summary>
    public UserDelegate cancelDelegate = new UserDelegate();
    public UserDelegate soundChandeDelegate = new UserDelegate();
    public UserDelegate onLevelChange = new UserDelegate();
    public UserDelegate onExpChange = new UserDelegate();
    public UserDelegate onHighScoreChange = new UserDelegate();
    public UserDelegate onCoinChange = new UserDelegate();
    public UserDelegate onMaxSpeedLevelChange = new UserDelegate();
    public UserDelegate onResistanceLevelChange = new UserDelegate();
    public UserDelegate onOfflineCoinLevelChange = new UserDelegate();
    public UserDelegate onSpinSpriteChange = new UserDelegate();
    public UserDelegate onUnLockAChange = new UserDelegate();
    public UserDelegate onUnLockBChange = new UserDelegate();
    public UserDelegate onUnLockCChange = new UserDelegate();
    public UserDelegate nextTimerDelegate = new UserDelegate();
    public int playCount;
    public CustomCloth customCloth;
    /// <summary>
    /// Cap used only by LevelUp; the Level setter itself accepts any value, including a loaded one
    /// above 40.
    /// </summary>
    private int MAXLEVEL = 40;
    private int cancelAd;

    /// <summary>
    /// 0无，1有，无广告
    /// </summary>
    public int CancelAd 
    {
        get
        {
            return cancelAd;
        }

        // Listeners run before the banner is removed; because LoadData goes through this setter, a
        // stored 1 reaches AdManager.Instance.DestroyBanner while the Player is being constructed.
        set
        {
            cancelAd = value;
            cancelDelegate.ExecuteCalls(cancelAd);
            if(cancelAd == 1)
            {
                AdManager.Instance.DestroyBanner();
            }
        }
    }
    private int soundOpen;
    /// <summary>
    /// 0开启1关闭
    /// </summary>
    public int SoundOpen
    {
        get
        {
            return soundOpen;
        }

        set
        {
            soundOpen = value;
            soundChandeDelegate.ExecuteCalls(soundOpen);
        }
    }

    private int level;
    public int Level 
    {
        get
        {
            return level;
        }

        // onLevelChange fires before maxExp is recomputed, so listeners still see the old cap;
        // moving to level 3 sets maxExp to 150 only afterwards.
        set
        {
            level = value;
            onLevelChange.ExecuteCalls(level);
            maxExp = 50 * level;
        }
    }
    public int maxExp;

    private int exp;
    public int Exp
    {
        get
        {
            return exp;
        }

        // Clamps to maxExp instead of levelling up: at level 3 (maxExp 150) assigning 200 stores
        // 150, and nothing more happens until LevelUp is called.
        set 
        {
            if (value > maxExp)
            {
                this.exp = maxExp;
            }
            else
            {
                this.exp = value;
            }
            onExpChange.ExecuteCalls(this.exp);
        }
    }
    private int highScore;//历史最高分
    public int HighScore 
    {
        get
        {
            return highScore;
        }

        // coinRate and nextRate are set before listeners run. Scores under 25 give rate 1;
        // otherwise the integer quotient by 25 goes through floor(log2) + 1 and then a power of
        // two, e.g. 50 gives 2, log2 1, rate 4, next 5, while 49 gives 1, log2 0, rate 2.
        set
        {
            highScore = value;
            if(highScore/25 == 0)
            {
                coinRate = 1;
                nextRate = 2;
            }
            else
            {
                int temp = (int)Mathf.Log(highScore / 25, 2) + 1;
                coinRate = (int)Mathf.Pow(2, temp);
                nextRate = coinRate + 1;
            }
            onHighScoreChange.ExecuteCalls(highScore);
        }
    }
    public int coinRate;//金币倍数，目前收益增加		
    public int nextRate;//下一个值

    private int coin;
    public int Coin 
    {
        get
        {
            return coin;
        }

        set
        {
            coin = value;
            onCoinChange.ExecuteCalls(coin);
        }
    }

    private int maxSpeedLevel;//最高转速等级
    public int MaxSpeedLevel
    {
        get
        {
            return maxSpeedLevel;
        }

        // maxSpeed is updated after listeners run. L² − L is always even, so the halving is exact:
        // level 1 gives 1 + 20 = 21, level 5 gives 11 + 20 = 31.
        set
        {
            maxSpeedLevel = value;
            onMaxSpeedLevelChange.ExecuteCalls(maxSpeedLevel);
            maxSpeed = ((int)Mathf.Pow(maxSpeedLevel,2) - maxSpeedLevel + 2)/2 + 20;
        }
    }
    public int maxSpeed;//最高转速

    private int resistanceLevel;//阻力等级
    public int ResistanceLevel 
    {
        get
        {
            return resistanceLevel;
        }

        // resistance is updated before listeners run. Level 1 gives about 0.0445, level 10 gives
        // 0.05 − 0.04 × 1 = 0.01, and from level 14 the value is below zero.
        set
        {
            resistanceLevel = value;
            //y=0.05-0.04*log2(x/10+1)
            resistance = 0.05f-0.04f*Mathf.Log(resistanceLevel/10f +1,2);
            onResistanceLevelChange.ExecuteCalls(resistanceLevel);
        }
    }
    public float resistance;//阻力系数

    private int offlineCoinLevel;//离线收益等级
    public int OfflineCoinLevel
    {
        get
        {
            return offlineCoinLevel;
        }

        set
        {
            offlineCoinLevel = value;
            onOfflineCoinLevelChange.ExecuteCalls(offlineCoinLevel);
        }
    }

    private string spinSprite;
    public string SpinSprite 
    {
        get
        {
            return spinSprite;
        }

        set
        {
            spinSprite = value;
            onSpinSpriteChange.ExecuteCalls(spinSprite);
        }
    }

    private int unLockA;//可装备部件..现等级
    public int UnLockA
    {
        get
        {
            return unLockA;
        }

        set
        {
            unLockA = value;
            onUnLockAChange.ExecuteCalls(unLockA);
        }
    }

    private int unLockB;
    public int UnLockB
    {
        get
        {
            return unLockB;
        }

        set
        {
            unLockB = value;
            onUnLockBChange.ExecuteCalls(unLockB);
        }
    }

    private int unLockC;
    public int UnLockC
    {
        get
        {
            return unLockC;
        }

        set
        {
            unLockC = value;
            onUnLockCChange.ExecuteCalls(unLockC);
        }
    }

    /// <summary>
    /// Holds, as a string, the tick count at which the next box opens, set one hour ahead by
    /// SetNextBoxTime; "0" means no wait.
    /// </summary>
    private string nextOpenBoxTime;//上一次宝箱的时间，从这往后

    public int movieADCount;
    public int interstitial;


    /// <summary>
    /// Setters fire during LoadData while Player.main still holds the previous instance or null,
    /// because Init assigns main only after this constructor returns.
    /// </summary>
    public Player()
    {
        LoadData();
        SetNextBoxTimer();
    }

    public static Player main;

    /// <summary>
    /// Init this instance.
    /// </summary>
    public static void Init()
    {
        Player.main = new Player();
    }

    /// <summary>
    /// 载入
    /// </summary>
    public void LoadData()
    {
        movieADCount = PlayerPrefs.GetInt("FingerSpinnerMovieADCount", 0);
        bannerState = PlayerPrefs.GetInt("FingerSpinnerBannerState", 0);
        // Incremented on every load, so once SaveData writes it back the stored value counts how
        // many Players have been built.
        bannerState++;
        nextOpenBoxTime = PlayerPrefs.GetString("FingerSpinnerNextOpenBoxTime", "0");

        SoundOpen = PlayerPrefs.GetInt("FingerSpinnerSoundOpen", 0);
        CancelAd = PlayerPrefs.GetInt("FingerSpinnerCancelAd", 0);

        // Level must load before Exp: its setter sets maxExp, which the Exp setter clamps against,
        // and with maxExp still 0 any saved experience would load as 0.
        Level = PlayerPrefs.GetInt("FingerSpinnerLevel", 1);

        // The default of 1 is below 25, so a fresh player starts with coinRate 1 and nextRate 2.
        HighScore = PlayerPrefs.GetInt("FingerSpinnerHighScore", 1);


        SpinSprite = PlayerPrefs.GetString("FingerSpinnerSpinSprite", "spinner01");
        Exp = PlayerPrefs.GetInt("FingerSpinnerExp", 0);
        Coin = PlayerPrefs.GetInt("FingerSpinnerCoin", 0);
        MaxSpeedLevel = PlayerPrefs.GetInt("FingerSpinnermaxSpeedLevel", 1);
        ResistanceLevel = PlayerPrefs.GetInt("FingerSpinnerresistanceLevel", 1);
        OfflineCoinLevel = PlayerPrefs.GetInt("FingerSpinnerofflineCoinLevel", 1);
        customCloth = new CustomCloth();
        customCloth.ClothBase = PlayerPrefs.GetString("FingerSpinnerClothBase", ResourceDefine.CustomSpinner + "Base/" + "body_6000a");
        customCloth.ClothA = PlayerPrefs.GetString("FingerSpinnerClothA", "");
        customCloth.ClothB = PlayerPrefs.GetString("FingerSpinnerClothB", "");
        customCloth.ClothC = PlayerPrefs.GetString("FingerSpinnerClothC", "");
        UnLockA = PlayerPrefs.GetInt("FingerSpinnerUnLockALevel", 0);
        UnLockB = PlayerPrefs.GetInt("FingerSpinnerUnLockBLevel", 0);
        UnLockC = PlayerPrefs.GetInt("FingerSpinnerUnLockCLevel", 0);
    }

    /// <summary>
    /// 存储
    /// </summary>
    public void SaveData()
    {
        // Writes every persisted field under the same keys LoadData reads; a key renamed in only
        // one of the two methods falls back to its default on the next load. The offline start
        // time is stored separately by SaveOffLineStartTime.
        PlayerPrefs.SetInt("FingerSpinnerMovieADCount", movieADCount);
        PlayerPrefs.SetInt("FingerSpinnerSoundOpen", soundOpen);
        PlayerPrefs.SetInt("FingerSpinnerCancelAd", cancelAd);
        PlayerPrefs.SetString("FingerSpinnerSpinSprite", spinSprite);
        PlayerPrefs.SetInt("FingerSpinnerExp", exp);
        PlayerPrefs.SetInt("FingerSpinnerLevel", level);
        PlayerPrefs.SetInt("FingerSpinnerCoin", Coin);
        PlayerPrefs.SetInt("FingerSpinnermaxSpeedLevel", maxSpeedLevel);
        PlayerPrefs.SetInt("FingerSpinnerresistanceLevel", resistanceLevel);
        PlayerPrefs.SetInt("FingerSpinnerofflineCoinLevel", offlineCoinLevel);
        PlayerPrefs.SetInt("FingerSpinnerHighScore", highScore);
        PlayerPrefs.SetString("FingerSpinnerClothBase", customCloth.ClothBase);
        PlayerPrefs.SetString("FingerSpinnerClothA", customCloth.ClothA);
        PlayerPrefs.SetString("FingerSpinnerClothB", customCloth.ClothB);
        PlayerPrefs.SetString("FingerSpinnerClothC", customCloth.ClothC);
        PlayerPrefs.SetInt("FingerSpinnerUnLockALevel", UnLockA);
        PlayerPrefs.SetInt("FingerSpinnerUnLockBLevel", UnLockB);
        PlayerPrefs.SetInt("FingerSpinnerUnLockCLevel", UnLockC);
        PlayerPrefs.SetString("FingerSpinnerNextOpenBoxTime", nextOpenBoxTime);
        PlayerPrefs.SetInt("FingerSpinnerBannerState", bannerState);
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void LevelUp()
    {
        // Stops at MAXLEVEL without touching experience; otherwise Level += 1 recomputes maxExp
        // first, and Exp is reset to 0 after the new cap is set.
        if (Level >= MAXLEVEL)
        {
            return;
        }
        Level += 1;
        SoundControl.Instance.PlaySound("level_up");
        Exp = 0;
    }

    /// <summary>
    /// 通过n离线倍数获取
    /// </summary>
    /// <param name="n">N.</param>
    public int GetCoinOffLineRate(int n)
    {
        // For n ≥ 2 the result is the integer part of n²/2 (n = 4 gives 8, n = 5 gives 12); n = 1
        // is special-cased to 1 because that formula would give 0.
        if (n < 1)
        {
            return 0;
        }
        if (n == 1)
        {
            return 1;
        }
        if (n % 2 == 0)
        {
            return (int)Mathf.Pow(n, 2) / 2;//只翻倍
        }
        return ((int)Mathf.Pow(n, 2)-1) / 2;//只翻倍
    }

    /// <summary>
    /// 存储离线时间，用于计算离线收益
    /// </summary>
    public void SaveOffLineStartTime()
    {
        // Local time is stored as a tick count in text; GetOffLineRewardCoin subtracts it from the
        // current time.
        DateTime dt = DateTime.Now;
        PlayerPrefs.SetString("FingerSpinnerOffLineStartTime", dt.Ticks.ToString());
    }

    /// <summary>
    /// 获取离线金币
    /// </summary>
    /// <returns>The off line reward coin.</returns>
    public int GetOffLineRewardCoin()
    {
        long ticks = UtilTools.LongParse(PlayerPrefs.GetString("FingerSpinnerOffLineStartTime", "0"), 0);
        // A stored value that parses to 0, as on first launch, yields no reward.
        if (ticks == 0)
        {
            return 0;//首次进入不计算
        }
        DateTime dt = DateTime.Now;// ticks大约10的7方
        long elapsed = dt.Ticks-ticks;//时间差有多少
        // Only whole minutes count, and the stored start is not cleared here, so a later call
        // counts again from the same start.
        int minute = (int)(elapsed/TimeSpan.TicksPerMinute);//1分钟一次
        if(minute > 1440)
        {
            minute = 1440;//24小时极限
        }
        // At OfflineCoinLevel 4 (rate 8), 90 minutes away give 720 coins, and the 1440-minute cap
        // limits that level to 11520.
        return minute * GetCoinOffLineRate(OfflineCoinLevel);
    }

    /// <summary>
    /// Reads Player.main rather than this instance. coinRate is a power of two from the HighScore
    /// setter, so the result is coinRate / 2 × 100: rate 2 gives 100, rate 4 gives 200; rate 1 is
    /// special-cased to 50 because Pow(2, −1) would truncate to 0.
    /// </summary>
    public int GetVedioCoin()
    {
        if(main.coinRate == 1)
        {
            return 50;
        }
        return (int)Mathf.Pow(2, ((int)Mathf.Log(main.coinRate, 2))-1)*100;//记住减一
    }


    #region 判读是否购买成功
    /// <summary>
    /// 请求是否购买
    /// </summary>
    public void RequestPayInfo()
    {
        // The answer arrives later through OnPayInfoLoad; IsRecover stays false until a callback
        // reports success.
        DalbetoIap.iosRestore(1, OnPayInfoLoad);
    }

    /// <summary>
    /// 请求回调处理
    /// </summary>
    /// <param name="numid">Numid.</param>
    /// <param name="result">If set to <c>true</c> result.</param>
    /// <param name="receipt">Receipt.</param>
    void OnPayInfoLoad(int numid, bool result, string receipt)
    {
        LogSystem.Log("PayInfoLoad:" + numid + ":" + result);
        // OR-ing keeps hasPaid true once any callback succeeds; it lives only in memory and is
        // never saved.
        hasPaid |= result;
    }

    private bool hasPaid;

    /// <summary>
    /// 能否恢复购买
    /// </summary>
    /// <returns><c>true</c>, if recover was ised, <c>false</c> otherwise.</returns>
    public bool IsRecover()
    {
        return hasPaid;
    }

    /// <summary>
    /// 支付
    /// </summary>
    public void PayForAD()
    {
        // On success CancelAd = 1 fires cancelDelegate and removes the banner, but the flag
        // reaches PlayerPrefs only with the next SaveData.
        DalbetoIap.iosBuy(1, (num, result, receipt) =>
        {
            LogSystem.Log("BuyResult:" + num + "-" + result);
            if (result)
            {
                CancelAd = 1;
            }
        });
    }

    /// <summary>
    /// 恢复购买
    /// </summary>
    public void RecoverBuy()
    {
        // Sets the flag directly; it does not itself consult hasPaid or IsRecover.
        CancelAd = 1;
    }

    #endregion

    /// <summary>
    /// 获取下一次奖励
    /// </summary>
    /// <returns>The next reward.</returns>
    public string GetNextReward()
    {
        // Upgrades whichever of A, B, C is lowest, preferring A, then B, then C on ties, so the
        // three advance in turn and each setter raises its delegate. E.g. A=3, B=2, C=2 raises B
        // to 3 and returns CustomSpinner/B/knees_3003a. Once the minimum is 20 nothing changes and
        // an empty string comes back.
        int minLevel = Mathf.Min(UnLockA, UnLockB, UnLockC);
        if(minLevel == 20)
        {
            return string.Empty;
        }
        if (minLevel == UnLockA)
        {
            UnLockA += 1;
            return "CustomSpinner/" + "A/center_40" + UnLockA.ToString("00")+"a";
        }

        if(minLevel == UnLockB)
        {
            UnLockB += 1;
            return "CustomSpinner/" + "B/knees_30" + UnLockB.ToString("00")+"a";
        }
        if (minLevel == UnLockC)
        {
            UnLockC += 1;
            return "CustomSpinner/" + "C/legs_20" + UnLockC.ToString("00")+"a";
        }
        return string.Empty;
    }

    /// <summary>
    /// 检查是否宝箱有剩余
    /// </summary>
    /// <returns><c>true</c>, if have next box was checked, <c>false</c> otherwise.</returns>
    public bool CheckHaveNextBox()
    {
        // Three parts at 20 each make 60, so this turns false only when GetNextReward has nothing
        // left to give.
        return UnLockA + UnLockB + UnLockC < 60;
    }

    /// <summary>
    /// 下一次宝箱的时间
    /// </summary>
    public void SetNextBoxTime()
    {
        // Kept in memory only; SaveData persists it.
        DateTime dt = DateTime.Now.AddHours(1);
        nextOpenBoxTime = dt.Ticks.ToString();
    }

    /// <summary>
    /// 设置宝箱计时器
    /// </summary>
    private void SetNextBoxTimer()
    {
        // Called from the constructor, so every Player created registers a repeating timer named
        // NextBoxTimer with an interval argument of 1.
        TimerManager.AddTimerRepeat("NextBoxTimer", 1, NextBoxTimerHandler, new object[0]);
    }

    /// <summary>
    /// 检查宝箱时间是否到
    /// </summary>
    /// <returns><c>true</c>, if box ready was checked, <c>false</c> otherwise.</returns>
    public bool CheckBoxReady()
    {
        if (!CheckHaveNextBox())
        {
            return false;
        }
        // An unset or "0" time counts as ready, so the first box is available immediately.
        long ticks = UtilTools.LongParse(nextOpenBoxTime, 0);
        if(ticks == 0)
        {
            return true;
        }
        DateTime dt = DateTime.Now;
        long leftTime = ticks - dt.Ticks;
        return leftTime <= 0;
    }

    /// <summary>
    /// 开始倒数计时
    /// </summary>
    /// <param name="args">Arguments.</param>
    private void NextBoxTimerHandler(object[] args)
    {
        // Sends the remaining whole seconds to listeners on every tick, including after the count
        // has reached 0.
        nextTimerDelegate.ExecuteCalls(GetLeftTime());
    }

    /// <summary>
    /// 距离下一次剩余时间
    /// </summary>
    /// <returns>The left time.</returns>
    public int GetLeftTime()
    {
        // Ticks are 100 ns, so 3,000,000,000 ticks left give 300 seconds; a time already passed is
        // clamped to 0 instead of going negative.
        long ticks = UtilTools.LongParse(nextOpenBoxTime, 0);
        if(ticks == 0)
        {
            return 0;
        }
        DateTime dt = DateTime.Now;
        long leftTime = ticks - dt.Ticks;
        if(leftTime < 0)
        {
            leftTime = 0;
        }
        return (int)(leftTime/TimeSpan.TicksPerSecond);
    }

    #region 更多
    //进度条用百分比
    public bool CheckInPercent()
    {
        // True from 18:00 to 22:00 local time today, both ends included.
        string time1 = DateTime.Now.ToString("yyyyMMdd") + " 18:00:00";
        string time2 = DateTime.Now.ToString("yyyyMMdd") + " 22:00:00";
        DateTime d18 = DateTime.ParseExact(time1, "yyyyMMdd HH:mm:ss", CultureInfo.CurrentCulture);
        DateTime d22 = DateTime.ParseExact(time2, "yyyyMMdd HH:mm:ss", CultureInfo.CurrentCulture);
        if (DateTime.Now >= d18 && DateTime.Now <= d22)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetLeftPercentTime()
    {
        string time2 = DateTime.Now.ToString("yyyyMMdd") + " 22:00:00";
        DateTime d22 = DateTime.ParseExact(time2, "yyyyMMdd HH:mm:ss", CultureInfo.CurrentCulture);
        // Seconds until 22:00 today; after 22:00 the result is negative, and the window is not
        // checked here.
        long ti = (d22.Ticks - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
        return (int)ti;
    }
    #endregion
    #region 精灵

    public int GetIndex()
    {
        // level / 4 plus a random offset from −2 to 1 (the int upper bound of Range is exclusive),
        // clamped to 0–9: level 20 gives 3 to 6, level 40 gives 8 or 9.
        int index = level / 4;
        index += UnityEngine.Random.Range(-2, 2);
        if (index > 9)
        {
            index = 9;
        }
        if (index < 0)
        {
            index = 0;
        }
        return index;
    }

    /// <summary>
    /// Ten entries, matching the 0–9 range of GetIndex; an index outside that range passed to
    /// ShowURL throws.
    /// </summary>
    private string[] urls = new string[]{
            "https://s.click.taobao.com/2l6XDhw",
            "https://s.click.taobao.com/7pGXDhw",
            "https://s.click.taobao.com/8GyWDhw",
            "https://s.click.taobao.com/6vzWDhw",
            "https://s.click.taobao.com/vQmWDhw",
            "https://s.click.taobao.com/bygWDhw",
            "https://s.click.taobao.com/sodWDhw",
            "https://s.click.taobao.com/J0RWDhw",
            "https://s.click.taobao.com/b6FWDhw",
            "https://s.click.taobao.com/u8NWDhw"
        };

    public int bannerState;
    public bool canshowTaoBao;

    /// <summary>
    /// 跳转
    /// </summary>
    /// <param name="intdex">Intdex.</param>
    public void ShowURL(int intdex)
    {
        string url = urls[intdex];
        Application.OpenURL(url);
    }

    /// <summary>
    /// 是否显示淘宝
    /// </summary>
    /// <returns><c>true</c>, if show tao bao was canned, <c>false</c> otherwise.</returns>
    public bool CanShowTaoBao()
    {
        return true;
    }
    #endregion
    #region  充值


    public float GetMoneyByID(int index)  //index.(0.1.2.3.4.5)
    {
        float reMoney = 0f;
        // Indexes 0–5 pair with GetCoinByID by position, e.g. index 2 is 24.99 for 30000 coins;
        // any other index returns 0.
        switch (index)
        {
            case 0:
                reMoney = 4.99f;
                break;
            case 1:
                reMoney = 11.99f;
                break;
            case 2:
                reMoney = 24.99f;
                break;
            case 3:
                reMoney = 49.99f;
                break;
            case 4:
                reMoney = 119.99f;
                break;
            case 5:
                reMoney = 249.99f;
                break;
        }
        return reMoney;
    }

    public int GetCoinByID(int index)
    {
        int reCoin = 0;
        // Any index outside 0–5 returns 0 coins.
        switch (index)
        {
            case 0:
                reCoin = 5000;
                break;
            case 1:
                reCoin = 13000;
                break;
            case 2:
                reCoin = 30000;
                break;
            case 3:
                reCoin = 65000;
                break;
            case 4:
                reCoin = 170000;
                break;
            case 5:
                reCoin = 350000;
                break;
        }
        return reCoin;
    }

    #endregion

    #region 自定义部件
    /// <summary>
    /// 自定义部件
    /// </summary>
    public class CustomCloth
    {
        /// <summary>
        /// Resource paths of the equipped base and parts; LoadData defaults the base to
        /// CustomSpinner/Base/body_6000a and the other three to empty strings.
        /// </summary>
        public string ClothBase;
        public string ClothA;
        public string ClothB;
        public string ClothC;
    }
    #endregion
}
