/*
 * Drives a slide-out upgrade panel whose five tabs cover spinner skins, max speed, resistance,
 * offline coin rate and settings. OnInit finds scene children by name and builds the tabs. It then
 * runs each module's Init, which reads current values from Player.main, draws its widgets once and
 * appends handlers to Player.main's change delegates; OnClose removes those same handlers. Upgrade
 * buttons take a cubic coin price, raise a level and save, and the appended handlers redraw texts
 * and button states when their delegates fire. The panel moves between open and closed anchors
 * with DOTween, and panelState and isRootMoving block clicks while a move runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A PanelLogic subclass that passes "UpgradePanel" to the base constructor and hooks its lifecycle
/// through the OnInit and OnClose overrides.
/// </summary>
public class UpgradePanel : PanelLogic
{
    #region spriteSkin

    private GameObject spriRoot;
    private LoopHorizontalScrollRect loopScroll;
    private Slider expSlider;
    private Text levelText;
    private Button levelBtn;

    private Image clothBase;
    private Image clothA;
    private Image[] clothBs;
    private Image[] clothCs;

    private GameObject customRoot;
    private Button selectCustom;
    private Button openCustomPanel;

    GameObject levelCanUp;

    Button openBox;
    private GameObject unLockAni;



    #region 记录解锁id  用来处理解锁动画




    /// <summary>
    /// -1 means no unlock animation is pending. Otherwise it holds the level delivered by a
    /// level-change event, which is also the 1-based skin number of the cell being animated.
    /// </summary>
    private int unlocjIndex;

    #endregion



    /// <summary>
    /// The pending-unlock marker is set to -1 here because OnInit later draws the skin list through
    /// OnLevelChande, which checks it.
    /// </summary>
    public UpgradePanel() : base("UpgradePanel")
    {
        unlocjIndex = -1;
    }
    /// <summary>
    /// Called from OnInit after the tabs exist. It looks up every skin-module widget, draws the
    /// current level and exp, and subscribes to the level, exp and box-timer delegates that
    /// OnClothModuleClose later removes.
    /// </summary>
    private void InitClothModule()
    {
        levelCanUp = Extensions.FindChild(gameObject, "LevelCanUp");
        unLockAni = Extensions.FindChild(gameObject, "UnLockAni");
        selectCustom = Extensions.FindChild<Button>(gameObject, "SelectCustom");
        spriRoot = Extensions.FindChild(gameObject, "SpriRoot");
        expSlider = Extensions.FindChild<Slider>(gameObject, "ExpSlider");
        levelText = Extensions.FindChild<Text>(gameObject, "LevelText");
        levelBtn = Extensions.FindChild<Button>(gameObject, "LevelBtn");

        // Registers spriRoot as the template of the SpriRoot pool; the loop scroll's cell factory
        // and release callback in OnLevelChande pop from and push to this pool.
        PoolManagerUtils.CreatePrefabPool(PoolManagerUtils.PoolKey.SpriRoot, spriRoot, false);

        loopScroll = Extensions.FindChild<LoopHorizontalScrollRect>(gameObject, "LoopScroll");

        customRoot = Extensions.FindChild(gameObject, "SelectCustomRoot");
        clothBase = customRoot.GetComponent<Image>();
        clothA = Extensions.FindChild<Image>(customRoot, "A");

        // Three B slots and three C slots, filled in order by BindImages from the matching
        // customCloth entries.
        clothBs = new Image[3];
        clothBs[0] = Extensions.FindChild<Image>(customRoot, "B1");
        clothBs[1] = Extensions.FindChild<Image>(customRoot, "B2");
        clothBs[2] = Extensions.FindChild<Image>(customRoot, "B3");
        clothCs = new Image[3];
        clothCs[0] = Extensions.FindChild<Image>(customRoot, "C1");
        clothCs[1] = Extensions.FindChild<Image>(customRoot, "C2");
        clothCs[2] = Extensions.FindChild<Image>(customRoot, "C3");
        BindCustonCloth();


        // Passing null takes the full-rebuild branch of OnLevelChande and the normal path of
        // OnExpChange, so the initial state is drawn before the handlers are subscribed.
        OnLevelChande(null);
        OnExpChange(null);

        Player.main.onLevelChange.AppendCalls(OnLevelChande);
        Player.main.onExpChange.AppendCalls(OnExpChange);

        BindButton(levelBtn, Player.main.LevelUp, UIBase.ButtonAniType.shake);
        BindButton(selectCustom, () =>
        {
            SoundControl.Instance.PlaySound("select_skin_neg");
            // An empty SpinSprite marks the custom-cloth choice, as opposed to the "spinnerNN"
            // names that unlocked skin cells assign.
            Player.main.SpinSprite = "";
        }, UIBase.ButtonAniType.shake);

        openCustomPanel = Extensions.FindChild<Button>(gameObject, "OpenCustomPanel");
        openBox = Extensions.FindChild<Button>(gameObject, "OpenBox");

        // The box button is visible only while CheckBoxReady is true; OnNextTimerChande keeps this
        // in step afterwards.
        openBox.gameObject.SetActive(Player.main.CheckBoxReady());
        BindButton(openBox, () =>
        {
            // The next box time is set before the cloth panel opens, and this panel hides itself
            // afterwards. This button passes a second true flag to CreatePanel, while
            // openCustomPanel passes only one.
            Player.main.SetNextBoxTime();
            SoundControl.Instance.PlaySound("button_click");
            UIManager.CreatePanel<CustonClothPanel>(true, true);
            HideSelf();
        }, UIBase.ButtonAniType.shake);
        BindButton(openCustomPanel, () =>
        {
            SoundControl.Instance.PlaySound("button_click");
            UIManager.CreatePanel<CustonClothPanel>(true);
            HideSelf();
        }, UIBase.ButtonAniType.shake);

        // Syncs the box button and badge once, then follows every timer change.
        OnNextTimerChande(null);
        Player.main.nextTimerDelegate.AppendCalls(OnNextTimerChande);
    }

    private void OnNextTimerChande(object[] args)
    {
        openBox.gameObject.SetActive(Player.main.CheckBoxReady());
        // The level-up badge lights when exp has reached maxExp or a box is ready, the same rule
        // OnExpChange applies.
        levelCanUp.gameObject.SetActive(Player.main.Exp >= Player.main.maxExp || Player.main.CheckBoxReady());
    }

    private void OnClothModuleClose()
    {
        // Undoes every subscription made in InitClothModule and clears the loop scroll.
        Player.main.nextTimerDelegate.RemoveCalls(OnNextTimerChande);

        LoopScrollManager.Clear(loopScroll);
        Player.main.onLevelChange.RemoveCalls(OnLevelChande);
        Player.main.onExpChange.RemoveCalls(OnExpChange);
    }

    /// <summary>
    /// Has two modes. With args, args[0] must be a boxed int level, and only the newly unlocked
    /// cell is animated. With null, the whole 40-cell skin list is rebuilt. Both modes then refresh
    /// the level label.
    /// </summary>
    private void OnLevelChande(object[] args)
    {
        unlocjIndex = -1;

        if(args!=null) //判断 如果当前是玩家升级的时候 可以自由设置刷新 滚动条位置
        {
            unlocjIndex = (int)args[0];
            loopScroll.horizontal = false;
            // Scrolling is frozen so the target cell stays put during the animation. For level 5
            // the refill starts at item 3, so the newly unlocked item 4 is among the cells built.
            loopScroll.RefillCells(unlocjIndex - 2);

            // 开启新皮肤解锁动画

            GameObject spri = Extensions.FindChild(loopScroll.gameObject, (unlocjIndex - 1).ToString());

            // This cell was named by its 0-based index in the rebuild callback, so level 5 finds
            // cell "4", which shows skin spinner05.
            Extensions.FindChild(spri.gameObject, "Locked").SetActive(false);
            Image _image = Extensions.FindChild<Image>(spri.gameObject, "SpriImage");
           
            // The unlock animation is parented under the target cell so it plays on top of that
            // cell.
            unLockAni.transform.AttachTo(spri.transform);
            unLockAni.gameObject.SetActive(true);

            // When the DelayUnLock timer fires, the animation is hidden and moved back under the
            // panel so it survives the cell being pooled, and the real skin image is bound.
            TimerManager.AddDelayTimer("DelayUnLock", 1, objs =>
            {
                unLockAni.gameObject.SetActive(false);

                unLockAni.transform.AttachTo(transform);
                // The path is built from the level with two digits, so level 5 gives
                // "Spinners/spinner05a".
                BindImage(_image, UtilTools.StringBuilder("Spinners/", "spinner", unlocjIndex.ToString("00"), "a"), () =>
                {
                    // unlocjIndex is copied before it is reset to -1 below, so the click handler
                    // keeps the right skin number, for example "spinner05".
                    int tempindex = unlocjIndex;
                    _image.gameObject.SetActive(true);
                    BindButton(_image.gameObject.GetComponent<Button>(), () =>
                     {
                         SoundControl.Instance.PlaySound("select_skin_neg");
                         Player.main.SpinSprite = UtilTools.StringBuilder("spinner", tempindex.ToString("00"));
                     }, UIBase.ButtonAniType.shake);

                    unlocjIndex = -1;
                });
                // Horizontal scrolling returns once the delay ends.
                loopScroll.horizontal = true;
            });
        }
        else //否则使用几点移动的方式  使用很烧性能
        {
            // Full rebuild: the scroll is cleared, then started with 40 items, a per-item fill
            // callback, a release callback that pushes to the pool and a factory that pops from
            // it.
            LoopScrollManager.Clear(loopScroll);
            LoopScrollManager.Start(loopScroll, 40, (item, index) =>
            {
                // Cells are renamed to their index on every fill because pooled cells are reused.
                // The unlock branch relies on this name to find a cell.
                item.name = index.ToString();//解决随着刷新索引叠加导致动态设置皮肤失效。

                Image _image = Extensions.FindChild<Image>(item.gameObject, "SpriImage");

                // Item indices are 0-based and skin numbers 1-based, so at Level 3 items 0–2 show
                // spinner01–03 and the rest stay locked. While an unlock is pending, item
                // unlocjIndex - 1 is left locked for the delayed callback to reveal.
                if (index!=unlocjIndex-1&&Player.main.Level > index)
                {
                    Extensions.FindChild(item.gameObject, "Locked").SetActive(false);
                    BindImage(_image, UtilTools.StringBuilder("Spinners/", "spinner", (index + 1).ToString("00"), "a"), () =>
                    {
                        // Re-evaluated when the image finishes binding, using the Level at that
                        // moment.
                        Extensions.FindChild(item.gameObject, "Locked").SetActive(Player.main.Level <= index);
                        _image.gameObject.SetActive(true);
                        BindButton(_image.gameObject.GetComponent<Button>(), () =>
                        {
                            SoundControl.Instance.PlaySound("select_skin_neg");
                            Player.main.SpinSprite = UtilTools.StringBuilder("spinner", (index + 1).ToString("00"));
                        }, UIBase.ButtonAniType.shake);
                    });
                }
                else
                {
                    _image.gameObject.SetActive(false);
                    Extensions.FindChild(item.gameObject, "Locked").SetActive(true);
                }
            },
            (item, index) =>
            {


                // Cells leaving the view return to the SpriRoot pool for later reuse by the
                // factory below.
                PoolManagerUtils.PushPrefab(PoolManagerUtils.PoolKey.SpriRoot, item.gameObject);
            },
            () =>
            {
                return PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.SpriRoot);
            }, null
            );
        }

        levelText.text = string.Format("LEVEL {0}", Player.main.Level);

    }

    /// <summary>
    /// When exp is below maxExp, the slider shows Exp / maxExp as a float, for example 30 / 120 =
    /// 0.25; the cast avoids integer division to 0. Full exp swaps the slider for the level-up
    /// button.
    /// </summary>
    private void OnExpChange(object[] args)
    {
        if (Player.main.Exp < Player.main.maxExp)
        {
            // The badge stays lit while a box is ready, even when exp is short.
            levelCanUp.gameObject.SetActive(false || Player.main.CheckBoxReady());
            expSlider.gameObject.SetActive(true);
            levelBtn.gameObject.SetActive(false);

            expSlider.value = (float)Player.main.Exp / Player.main.maxExp;
        }
        else
        {
            levelCanUp.gameObject.SetActive(true);
            expSlider.gameObject.SetActive(false);
            levelBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Public entry that redraws all four clothing layers of the custom root from
    /// Player.main.customCloth.
    /// </summary>
    public void BindCustonCloth()
    {
        SetBase();
        SetClothA();
        SetClothB();
        SetClothC();
    }
    private void SetBase()
    {
        BindImage(clothBase, Player.main.customCloth.ClothBase);
    }
    private void SetClothA()
    {
        BindImage(clothA, Player.main.customCloth.ClothA);
    }
    private void SetClothB()
    {
        BindImages(clothBs, Player.main.customCloth.ClothB, null);
    }
    private void SetClothC()
    {

        BindImages(clothCs, Player.main.customCloth.ClothC, null);
    }
    #endregion


    #region MaxSpeedModule
    /// <summary>
    /// Max speed module: a cost badge, from/to values, an active upgrade button and a greyed copy
    /// that OnCoinChange switches between.
    /// </summary>
    GameObject maxSpeedCanup;
    Text maxSpeedFrom;
    Text maxSpeedTo;
    Button maxSpeedUpgrade;
    Button maxSpeedUpgradeInActive;

    Text maxSpeedNeedCoin;
    Text maxSpeedNeedCoin2;

    int currentMaxSpeed;
    int nextMaxSpeed;
    Text maxSpeedLevel;
    /// <summary>
    /// Draws the current max speed level, then subscribes to level and coin changes;
    /// OnUpgradeMaxSpeedPanelClose removes both.
    /// </summary>
    private void InitMaxSpeedModule()
    {
        maxSpeedCanup = Extensions.FindChild(gameObject, "MaxSpeedCanUp");
        maxSpeedFrom = Extensions.FindChild<Text>(gameObject, "MaxSpeedFrom");
        maxSpeedTo = Extensions.FindChild<Text>(gameObject, "MaxSpeedTo");
        maxSpeedUpgrade = Extensions.FindChild<Button>(gameObject, "MaxSpeedUpgrade");
        maxSpeedUpgradeInActive = Extensions.FindChild<Button>(gameObject, "MaxSpeedUpgradeInActive");
        maxSpeedNeedCoin = Extensions.FindChild<Text>(gameObject, "MaxSpeedNeedCoin");
        maxSpeedNeedCoin2 = Extensions.FindChild<Text>(gameObject, "MaxSpeedNeedCoin2");
        maxSpeedLevel = Extensions.FindChild<Text>(gameObject, "MaxSpeedLevel");

        SetMaxSpeedText(Player.main.MaxSpeedLevel);

        Player.main.onMaxSpeedLevelChange.AppendCalls(SetMaxSpeedText);
        // onCoinChange is shared by the three stat modules, each appending its own handler.
        Player.main.onCoinChange.AppendCalls(OnCoinChange);

        BindButton(maxSpeedUpgrade, UpgradeMaxSpeed, UIBase.ButtonAniType.shake);
    }

    private void UpgradeMaxSpeed()
    {
        // Price is level³ × 10; Mathf.Pow returns a float that is cast to int. Level 4 costs 640.
        int consum = (int)Mathf.Pow(Player.main.MaxSpeedLevel, 3)*10;
        if(Player.main.Coin>= consum)
        {
            SoundControl.Instance.PlaySound("level_up");

            // Coin is deducted before the level rises, so the price is taken at the old level;
            // SaveData then persists both.
            Player.main.Coin -= consum;
            Player.main.MaxSpeedLevel++;

            Player.main.SaveData();
        }
    }

    /// <summary>
    /// args[0] must be a boxed int, otherwise the unboxing cast throws.
    /// </summary>
    private void SetMaxSpeedText(params object[] args)
    {
        int level = (int)args[0];

        maxSpeedLevel.text = UtilTools.StringBuilder("陀螺强度 等级：<color=#FEF02DFF>", level, "</color>\n升级可以让陀螺最大速度加快");

        // Speed is (L² − L + 2) / 2 in integer maths: L = 1 gives 1, L = 2 gives 2, L = 3 gives 4,
        // L = 4 gives 7. Each step grows by L.
        currentMaxSpeed = ((int)Mathf.Pow(level, 2) - level + 2) / 2;
        nextMaxSpeed = ((int)Mathf.Pow((level + 1), 2) - (level + 1) + 2) / 2;

        maxSpeedFrom.text = currentMaxSpeed.ToString();
        maxSpeedNeedCoin.text = UtilTools.StringBuilder((int)Mathf.Pow(level,3)*10);
        maxSpeedNeedCoin2.text = UtilTools.StringBuilder((int)Mathf.Pow(level, 3)*10);

        // The price changed with the level, so the button state is re-checked against the current
        // coin.
        OnCoinChange(Player.main.Coin);

        maxSpeedTo.text = nextMaxSpeed.ToString();
    }

    /// <summary>
    /// Uses the coin from args but the price from the current MaxSpeedLevel. With 500 coins at
    /// level 4 (price 640), only the greyed button shows and the badge is hidden.
    /// </summary>
    private void OnCoinChange(params object[] args)
    {
        int coin = (int)args[0];
        int nextPrice = (int)Mathf.Pow(Player.main.MaxSpeedLevel, 3)*10;

        maxSpeedCanup.gameObject.SetActive(coin >= nextPrice);
        maxSpeedUpgrade.gameObject.SetActive(coin >= nextPrice);
        maxSpeedUpgradeInActive.gameObject.SetActive(coin < nextPrice);
    }

    private void OnUpgradeMaxSpeedPanelClose()
    {
        Player.main.onMaxSpeedLevelChange.RemoveCalls(SetMaxSpeedText);
        Player.main.onCoinChange.RemoveCalls(OnCoinChange);
    }
    #endregion

    #region OfflineCoinModule
    GameObject offlineCoinCanUp;
    Text offlineCoinFrom;
    Text offlineCoinTo;
    Button offlineCoinUpgrade;
    Button offlineCoinUpgradeInActive;

    Text offlineCoinNeedCoin;
    Text offlineCoinNeedCoin2;

    int currentOfflineCoin;
    int nextOfflineCoin;
    Text offlineCoinLevel;
    /// <summary>
    /// Same pattern as the max speed module, with its own coin handler OnCoinChange3 and a price
    /// factor of 30.
    /// </summary>
    private void InitOfflineCoinModule()
    {
        offlineCoinCanUp = Extensions.FindChild(gameObject, "OfflineCoinCanUp");
        offlineCoinLevel = Extensions.FindChild<Text>(gameObject, "OfflineCoinLevel");

        offlineCoinFrom = Extensions.FindChild<Text>(gameObject, "OfflineCoinFrom");
        offlineCoinTo = Extensions.FindChild<Text>(gameObject, "OfflineCoinTo");
        offlineCoinUpgrade = Extensions.FindChild<Button>(gameObject, "OfflineCoinUpgrade");
        offlineCoinUpgradeInActive = Extensions.FindChild<Button>(gameObject, "OfflineCoinUpgradeInActive");
        offlineCoinNeedCoin = Extensions.FindChild<Text>(gameObject, "OfflineCoinNeedCoin");
        offlineCoinNeedCoin2 = Extensions.FindChild<Text>(gameObject, "OfflineCoinNeedCoin2");


        SetOfflineCoinText(Player.main.OfflineCoinLevel);

        Player.main.onOfflineCoinLevelChange.AppendCalls(SetOfflineCoinText);
        Player.main.onCoinChange.AppendCalls(OnCoinChange3);

        BindButton(offlineCoinUpgrade, UpgradeOfflineCoin, UIBase.ButtonAniType.shake);
    }

    private void UpgradeOfflineCoin()
    {
        // Price is level³ × 30, so level 2 costs 240.
        int consum = (int)Mathf.Pow(Player.main.OfflineCoinLevel, 3) * 30;
        if (Player.main.Coin >= consum)
        {
            SoundControl.Instance.PlaySound("level_up");

            Player.main.Coin -= consum;
            Player.main.OfflineCoinLevel++;

            Player.main.SaveData();
        }
    }

    private void SetOfflineCoinText(params object[] args)
    {
        int level = (int)args[0];

        offlineCoinLevel.text = UtilTools.StringBuilder("离线金币 等级：<color=#FEF02DFF>", level, "</color>\n每分钟获得,最大不超过24小时");
        // Both rates come from Player.main.GetCoinOffLineRate, for the current level and the next
        // one.
        currentOfflineCoin = Player.main.GetCoinOffLineRate(level);
        nextOfflineCoin = Player.main.GetCoinOffLineRate(level + 1);

        int consoum = (int)Mathf.Pow(level, 3) * 30;
        offlineCoinFrom.text = currentOfflineCoin.ToString();
        offlineCoinNeedCoin.text = consoum.ToString();
        offlineCoinNeedCoin2.text = consoum.ToString();

        OnCoinChange3(Player.main.Coin);

        offlineCoinTo.text = nextOfflineCoin.ToString();
    }

    /// <summary>
    /// Toggles the offline-coin badge and buttons. A coin total equal to the price counts as
    /// affordable.
    /// </summary>
    private void OnCoinChange3(params object[] args)
    {
        int coin = (int)args[0];
        int nextPrice = (int)Mathf.Pow(Player.main.OfflineCoinLevel, 3) * 30;

        offlineCoinCanUp.SetActive(coin >= nextPrice);
        offlineCoinUpgrade.gameObject.SetActive(coin >= nextPrice);
        offlineCoinUpgradeInActive.gameObject.SetActive(coin < nextPrice);
    }

    private void OnUpgradeOfflineCoinPanelClose()
    {
        Player.main.onOfflineCoinLevelChange.RemoveCalls(SetOfflineCoinText);
        Player.main.onCoinChange.RemoveCalls(OnCoinChange3);
    }
    #endregion


    #region ResistanceModule
    GameObject resistanceCanUp;
    Text resistanceFrom;
    Text resistanceTo;
    Button resistanceUpgrade;
    Button resistanceUpgradeInActive;

    Text resistanceNeedCoin;
    Text resistanceNeedCoin2;

    int currentResistance;
    int nextResistance;
    Text resistanceLevel;
    /// <summary>
    /// Same pattern again, with handler OnCoinChange2 and a price factor of 20.
    /// </summary>
    private void InitResistanceModule()
    {
        resistanceCanUp = Extensions.FindChild(gameObject, "ResistanceCanUp");
        resistanceLevel = Extensions.FindChild<Text>(gameObject, "ResistanceLevel");


        resistanceFrom = Extensions.FindChild<Text>(gameObject, "ResistanceFrom");
        resistanceTo = Extensions.FindChild<Text>(gameObject, "ResistanceTo");
        resistanceUpgrade = Extensions.FindChild<Button>(gameObject, "ResistanceUpgrade");
        resistanceUpgradeInActive = Extensions.FindChild<Button>(gameObject, "ResistanceUpgradeInActive");
        resistanceNeedCoin = Extensions.FindChild<Text>(gameObject, "ResistanceNeedCoin");
        resistanceNeedCoin2 = Extensions.FindChild<Text>(gameObject, "ResistanceNeedCoin2");


        SetResistanceText(Player.main.ResistanceLevel);

        Player.main.onResistanceLevelChange.AppendCalls(SetResistanceText);
        Player.main.onCoinChange.AppendCalls(OnCoinChange2);

        BindButton(resistanceUpgrade, UpgradeResistance, UIBase.ButtonAniType.shake);
    }

    private void UpgradeResistance()
    {
        // Price is level³ × 20, so level 3 costs 540.
        int consum = (int)Mathf.Pow(Player.main.ResistanceLevel, 3) * 20;
        if (Player.main.Coin >= consum)
        {
            SoundControl.Instance.PlaySound("level_up");

            Player.main.Coin -= consum;
            Player.main.ResistanceLevel++;

            Player.main.SaveData();
        }
    }

    private void SetResistanceText(params object[] args)
    {
        int level = (int)args[0];

        resistanceLevel.text = UtilTools.StringBuilder("润滑程度 等级：<color=#FEF02DFF>", level, "</color>\n升级可以让陀螺旋转更持久");
        // Resistance is 5L − 4, giving 1 at level 1 and 11 at level 3, rising by 5 per level.
        currentResistance = 5 * level - 4;
        nextResistance = 5 * (level + 1) - 4;

        resistanceFrom.text = currentResistance.ToString();

        // The price is read from Player.main.ResistanceLevel, the same source OnCoinChange2 uses.
        int consoum = (int)Mathf.Pow(Player.main.ResistanceLevel, 3) * 20;
        resistanceNeedCoin.text = consoum.ToString();
        resistanceNeedCoin2.text = consoum.ToString();

        OnCoinChange2(Player.main.Coin);

        resistanceTo.text = nextResistance.ToString();
    }

    private void OnCoinChange2(params object[] args)
    {
        int coin = (int)args[0];
        int nextPrice = (int)Mathf.Pow(Player.main.ResistanceLevel,3)*20;

        resistanceCanUp.SetActive(coin >= nextPrice);
        resistanceUpgrade.gameObject.SetActive(coin >= nextPrice);
        resistanceUpgradeInActive.gameObject.SetActive(coin < nextPrice);
    }

    private void OnUpgradeResistancePanelClose()
    {
        Player.main.onResistanceLevelChange.RemoveCalls(SetResistanceText);
        Player.main.onCoinChange.RemoveCalls(OnCoinChange2);
    }
    #endregion

    #region SettingModule
    Button cancelAD;
    Button recoverBuy;
    GameObject adHasCanced;

    Button soundClosing;
    Button soundOping;

    /// <summary>
    /// Finds the ad and sound buttons, subscribes to sound and ad-cancel changes, and draws both
    /// states once from Player.main before binding the clicks.
    /// </summary>
    private void InitSettingModule()
    {
        cancelAD = Extensions.FindChild<Button>(gameObject, "CancelAD");
        recoverBuy = Extensions.FindChild<Button>(gameObject, "RecoverBuy");
        adHasCanced = Extensions.FindChild(gameObject, "CancelADOver");

        soundClosing = Extensions.FindChild<Button>(gameObject, "SoundClosing");
        soundOping = Extensions.FindChild<Button>(gameObject, "SoundOping");

        Player.main.soundChandeDelegate.AppendCalls(OnSoundChanged);
        Player.main.cancelDelegate.AppendCalls(OnADcancelChanged);



        OnSoundChanged(Player.main.SoundOpen);
        OnADcancelChanged(Player.main.CancelAd);


        BindButton(cancelAD, Player.main.PayForAD, UIBase.ButtonAniType.shake);
        BindButton(recoverBuy, Player.main.RecoverBuy, UIBase.ButtonAniType.shake);
        BindButton(soundClosing, () =>
        {
            ChangeSoundState(true);
        }, UIBase.ButtonAniType.shake);
        BindButton(soundOping, () =>
        {
            ChangeSoundState(false);
        }, UIBase.ButtonAniType.shake);
    }

    private void ChangeSoundState(bool open)
    {
        // SoundOpen is stored inverted: 0 means sound on and 1 means off.
        Player.main.SoundOpen =  open ? 0:1;
    }



    /// <summary>
    /// A state of 0 (sound on) shows the soundOping button, whose click calls
    /// ChangeSoundState(false) and stores 1. soundClosing shows otherwise and switches sound back
    /// on.
    /// </summary>
    private void OnSoundChanged(params object[] state)
    {
        var open = ((int)state[0]==0);

        soundOping.gameObject.SetActive(open);
        soundClosing.gameObject.SetActive(!open);
    }

    /// <summary>
    /// A state of 0 means ads are still active. The panel then offers either the restore button or
    /// the buy button, depending on IsRecover. Any other value hides both and shows the cancelled
    /// marker.
    /// </summary>
    private void OnADcancelChanged(params object[] state)
    {
        var open = ((int)state[0]==0);

        if (Player.main.IsRecover())
        {
            recoverBuy.gameObject.SetActive(open);
            cancelAD.gameObject.SetActive(false);
        }
        else
        {
            cancelAD.gameObject.SetActive(open);
            recoverBuy.gameObject.SetActive(false);
        }
        adHasCanced.gameObject.SetActive(!open);
    }


    private void OnSettingClose()
    {
        Player.main.soundChandeDelegate.RemoveCalls(OnSoundChanged);
        Player.main.cancelDelegate.RemoveCalls(OnADcancelChanged);
    }
    #endregion
    #region SpinnerShop
    Button buySpinner;
    GameObject buySpinnerReady;
    GameObject buySpinnerUnReady;
    #endregion

    #region GetCoinByVideo
    Button getCoinByVidio;
    GameObject coinVidioReady;
    GameObject coinVidioUnReady;

    Text vidioCoin;
    Text percentTimer;
    Image adImage;
    #endregion

    /// <summary>
    /// A coroutine, so it runs only through StartCoroutine. It hides the video button and both
    /// anchors, waits 0.1 seconds of scaled time, then reactivates all three.
    /// </summary>
    private System.Collections.IEnumerator WaitCheck()
    {
        getCoinByVidio.gameObject.SetActive(false);
        coinVidioReady.gameObject.SetActive(false);
        coinVidioUnReady.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        getCoinByVidio.gameObject.SetActive(true);
        coinVidioReady.gameObject.SetActive(true);
        coinVidioUnReady.gameObject.SetActive(true);
    }

    /// <summary>
    /// True while allRoot is tweening; ChangePanelState returns early until the tween's OnComplete
    /// clears it.
    /// </summary>
    bool isRootMoving = false;
    /// <summary>
    /// Order matters: anchors, tabs and the close overlay are found before the modules initialise.
    /// closeUpgrateColor is cached from the overlay image so its alpha can be tweened.
    /// </summary>
    protected override void OnInit()
    {
        allRootOpen = Extensions.FindChild(gameObject, "AllRootOpen");
        allRootClosed = Extensions.FindChild(gameObject, "AllRootClosed");

        allRoot = Extensions.FindChild(gameObject, "AllRoot");
        buySpinner = Extensions.FindChild<Button>(gameObject, "BuySpinner");
        buySpinnerReady = Extensions.FindChild(gameObject, "BuySpinnerReady");

        buySpinnerUnReady = Extensions.FindChild(gameObject, "BuySpinnerUnReady");
        percentTimer = Extensions.FindChild<Text>(gameObject, "PercentTimer");


        getCoinByVidio = Extensions.FindChild<Button>(gameObject, "GetCoinByVidio");
        coinVidioReady = Extensions.FindChild(gameObject, "CoinVidioReady");
        coinVidioUnReady = Extensions.FindChild(gameObject, "CoinVidioUnReady");

        // The index is captured at this point; SetTaoBao later rebinds the same button with a
        // freshly read index.
        int spriIndex = Player.main.GetIndex();
        BindButton(buySpinner, () => { Player.main.ShowURL(spriIndex); }, UIBase.ButtonAniType.none);

        // The panel always starts Closed, so the first tab click or overlay click opens it.
        panelState = UpgradePanelState.Closed;

        openPos = Extensions.FindChild(gameObject, "OpenPos");
        closePos = Extensions.FindChild(gameObject, "ClosePos");
        closeUpgrate = Extensions.FindChild(gameObject, "CloseUpgrate");
        root = Extensions.FindChild(gameObject, "Root");
        vidioCoin = Extensions.FindChild<Text>(gameObject, "VidioCoin");

        InitTabs();

        BindButton(closeUpgrate.GetComponent<Button>(), ChangePanelState, UIBase.ButtonAniType.shake);

        closeUpgrateColor = closeUpgrate.GetComponent<Image>().color;

        isRootMoving = false;

        BindButton(getCoinByVidio, PlayVodio, UIBase.ButtonAniType.none);

        InitMaxSpeedModule();
        InitResistanceModule();
        InitOfflineCoinModule();

        InitClothModule();

        InitSettingModule();

        vidioCoin.text = Player.main.GetVedioCoin().ToString();

        adImage = Extensions.FindChild<Image>(gameObject, "AdImage");

        SetTaoBao();
    }

    /// <summary>
    /// The ad image shows only when CanShowTaoBao is true. Its sprite path is "AD/" plus index + 1,
    /// so index 0 loads "AD/1".
    /// </summary>
    private void SetTaoBao()
    {
        adImage.gameObject.SetActive(Player.main.CanShowTaoBao());

        int spriIndex = Player.main.GetIndex();

        BindImage(adImage, UtilTools.StringBuilder("AD/" , spriIndex + 1));

        BindButton(buySpinner, () => { Player.main.ShowURL(spriIndex); }, UIBase.ButtonAniType.none);
    }

    /// <summary>
    /// Removes every delegate handler that the five Init methods appended.
    /// </summary>
    protected override void OnClose(bool pushSelf)
    {
        OnUpgradeMaxSpeedPanelClose();
        OnUpgradeResistancePanelClose();
        OnUpgradeOfflineCoinPanelClose();
        OnClothModuleClose();
        OnSettingClose();
    }

    /// <summary>
    /// Requests an incentivized ad with the Mine award type; the reward is handled by AdManager.
    /// </summary>
    void PlayVodio()
    {
        AdManager.Instance.ShowAD(AdManager.AdType.Incentivized, AdManager.AwardType.Mine);
    }

    /// <summary>
    /// Moves allRoot to its open or closed anchor over 0.5 seconds, blocking ChangePanelState until
    /// the move ends. Closing also retracts the video button.
    /// </summary>
    public void SetAllPanelState(bool open)
    {
        isRootMoving = true;
        allRoot.transform.DOMove(open ? allRootOpen.transform.position : allRootClosed.transform.position, 0.5f).OnComplete(()=> { isRootMoving = false; });

        if(!open)
        {
            SetPlayVidioState(false);
        }
    }

    /// <summary>
    /// The reward amount is refreshed before the button slides in. The button's parent moves to the
    /// ready or unready anchor over 0.5 seconds.
    /// </summary>
    public void SetPlayVidioState(bool open)
    {
        if(open)
        {
            vidioCoin.text = Player.main.GetVedioCoin().ToString();
        }
        getCoinByVidio.transform.parent.gameObject.GetComponent<RectTransform>().DOMove(open ? coinVidioReady.transform.position : coinVidioUnReady.transform.position, 0.5f);
    }

    /// <summary>
    /// Moving covers the 0.5-second tween; the tween's OnComplete sets Opened or Closed.
    /// </summary>
    enum UpgradePanelState
    {
        Opened,
        Moving,
        Closed
    }
    #region UpgratePanel
    UpgradePanelState panelState;

    GameObject openPos;
    GameObject closePos;

    GameObject closeUpgrate;

    GameObject root;

    Color closeUpgrateColor;

    GameObject allRootOpen;
    GameObject allRootClosed;
    GameObject allRoot;

    /// <summary>
    /// Clicks are ignored while allRoot or the panel is moving. Opening fades the overlay to half
    /// alpha and slides root to openPos; closing fades the overlay out, then deactivates it, and
    /// slides root to closePos.
    /// </summary>
    private void ChangePanelState()
    {
        if(isRootMoving)
        {
            return;
        }



        if(panelState == UpgradePanelState.Moving)
        {
            return;
        }

        if (panelState == UpgradePanelState.Closed)
        {
            if (Player.main.CanShowTaoBao())
            {
                SetPlayVidioState(true);
            }
            closeUpgrateColor.a = 0.5f;
            closeUpgrate.gameObject.SetActive(true);
            closeUpgrate.GetComponent<Image>().DOColor(closeUpgrateColor, 0.5f);
            root.GetComponent<RectTransform>().DOMove(openPos.transform.position, 0.5f).OnComplete(() => { panelState = UpgradePanelState.Opened; });

            // The shop button and its countdown appear only when CanShowTaoBao is true. The
            // PercentTime countdown shows the formatted remaining time and hides the label once it
            // reaches 0.
            if (Player.main.CanShowTaoBao())
            {
                buySpinner.transform.parent.gameObject.GetComponent<RectTransform>().DOMove(buySpinnerReady.transform.position, 0.5f);
                percentTimer.gameObject.SetActive(true);
                if (Player.main.CheckInPercent())
                {
                    TimerManager.AddTimerCount("PercentTime", Player.main.GetLeftPercentTime(), (int time, object[] args) => {
                        if (time > 0)
                        {
                            percentTimer.text = UtilTools.TimeFormat(time);
                        }
                        else
                        {
                            percentTimer.gameObject.SetActive(false);
                        }
                    }, new object[0]);
                }
                else
                {
                    percentTimer.gameObject.SetActive(false);
                }
            }
        }

        // Only reached when the panel was already Opened, because the Closed branch leaves
        // panelState unchanged until the end of this method.
        if (panelState == UpgradePanelState.Opened)
        {
            SetPlayVidioState(false);
            closeUpgrateColor.a = 0;
            closeUpgrate.GetComponent<Image>().DOColor(closeUpgrateColor, 0.5f).OnComplete(() => closeUpgrate.gameObject.SetActive(false));
            root.GetComponent<RectTransform>().DOMove(closePos.transform.position, 0.5f).OnComplete(() => { panelState = UpgradePanelState.Closed; });
            // The last active tab marker fades over 0.2 seconds and is then deactivated; tempObj
            // keeps the object the lambda needs.
            if (lastTab != null)
            {
                var temp = lastTab.m_ActiveObj.color;
                temp.a = 0;

                var tempObj = lastTab.m_ActiveObj.gameObject;

                lastTab.m_ActiveObj.DOColor(temp, 0.2f).OnComplete(() => tempObj.SetActive(false));
            }
            buySpinner.transform.parent.gameObject.GetComponent<RectTransform>().DOMove(buySpinnerUnReady.transform.position, 0.5f);
        }

        // Set after the tweens start, so any further clicks are ignored until a tween's OnComplete
        // sets Opened or Closed.
        panelState = UpgradePanelState.Moving;
    }

    /// <summary>
    /// Tab clicks only open a closed panel; they do nothing while it is open or moving.
    /// </summary>
    private void ClickTabOpen()
    {
        if(panelState == UpgradePanelState.Closed)
        {
            ChangePanelState();
        }
    }
    #endregion

    #region Tabs
    /// <summary>
    /// Builds five ToggleTab entries, each pairing a tab button, its module panel and the button's
    /// "Active" image, with ClickTabOpen as the toggle action. BindTab then wires them.
    /// </summary>
    private System.Collections.Generic.List<System.Action> InitTabs()
    {
        ToggleTab[] tabs = new ToggleTab[5];

        ToggleTab tempTab;

        tempTab = new ToggleTab();
        tempTab.m_TabBtn = Extensions.FindChild<Button>(gameObject, "SpinnerClothTab");
        tempTab.m_TabPanel = Extensions.FindChild(gameObject, "SpinnerClothModule");
        tempTab.m_ActiveObj = Extensions.FindChild<Image>(tempTab.m_TabBtn.gameObject, "Active");
        tempTab.m_ToggleAction = () =>
        {
            ClickTabOpen();
        };
        tabs[0] = tempTab;

        tempTab = new ToggleTab();
        tempTab.m_TabBtn = Extensions.FindChild<Button>(gameObject, "MaxSpeedTab");
        tempTab.m_TabPanel = Extensions.FindChild(gameObject, "MaxSpeedModule");
        tempTab.m_ActiveObj = Extensions.FindChild<Image>(tempTab.m_TabBtn.gameObject, "Active");
        tempTab.m_ToggleAction = () =>
        {
            ClickTabOpen();
        };
        tabs[1] = tempTab;

        tempTab = new ToggleTab();
        tempTab.m_TabBtn = Extensions.FindChild<Button>(gameObject, "ResistanceTab");
        tempTab.m_TabPanel = Extensions.FindChild(gameObject, "ResistanceModule");
        tempTab.m_ActiveObj = Extensions.FindChild<Image>(tempTab.m_TabBtn.gameObject, "Active");
        tempTab.m_ToggleAction = () =>
        {
            ClickTabOpen();
        };
        tabs[2] = tempTab;

        tempTab = new ToggleTab();
        tempTab.m_TabBtn = Extensions.FindChild<Button>(gameObject, "OfflineCoinTab");
        tempTab.m_TabPanel = Extensions.FindChild(gameObject, "OfflineCoinModule");
        tempTab.m_ActiveObj = Extensions.FindChild<Image>(tempTab.m_TabBtn.gameObject, "Active");
        tempTab.m_ToggleAction = () =>
        {
            ClickTabOpen();
        };
        tabs[3] = tempTab;

        tempTab = new ToggleTab();
        tempTab.m_TabBtn = Extensions.FindChild<Button>(gameObject, "SettingsTab");
        tempTab.m_TabPanel = Extensions.FindChild(gameObject, "SettingsModule");
        tempTab.m_ActiveObj = Extensions.FindChild<Image>(tempTab.m_TabBtn.gameObject, "Active");
        tempTab.m_ToggleAction = () =>
        {
            ClickTabOpen();
        };
        tabs[4] = tempTab;
        return BindTab(tabs);
    }
    #endregion
}
