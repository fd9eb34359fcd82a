/*
 * Runs the spinner play screen: pointer drags become a signed spin speed, and Update applies
 * friction, rotates the spinner and turns the degrees it has turned into a score at 720 degrees
 * per point. A round gives five swipes. The first is a warm-up that drives the speed directly
 * while held. Later swipes add an averaged impulse on release. Once swipes run out, the round ends
 * after the spinner has stood still for more than 25 frames. OnGameOver then adds experience,
 * updates the high score and opens the game-over panel, while the coin counter follows Player.main
 * and pooled coins fly to it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainGamePanel : PanelLogic, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
    /// <summary>
    /// Swipes left in the round. StartGame sets 5 and each counted release lowers it. The value 5
    /// marks the warm-up swipe, 4 the gap before the first impulse swipe, and 0 means input has
    /// ended.
    /// </summary>
    private int inputCount=0;
    private Text coinText;
    private Text speedText;
    private Text scoreText;
    private Slider scoreSlider;
    private bool isGameOver;
    /// <summary>
    /// Signed rotation in degrees per frame applied to main; its sign sets the spin direction and
    /// which way the guide faces.
    /// </summary>
    public float speed = 0;
    /// <summary>
    /// Absolute degrees turned this round; the score is this value divided by 720, so two full
    /// turns earn one point.
    /// </summary>
    private float totleRotate = 0;
    private GameObject main;
    private bool isMouseDown = false;
    /// <summary>
    /// Latest per-frame drag speed from OnMouseMove; Update overwrites it with the averaged release
    /// impulse.
    /// </summary>
    public float inPutSpeed;
    /// <summary>
    /// Sum of the uncapped per-frame drag speeds for the current drag, counted by averangeIndex and
    /// consumed by Update after release.
    /// </summary>
    public float sunInputSpeed = 0;
    /// <summary>
    /// Screen point that drag direction is measured around; it is only read here.
    /// </summary>
    public static Vector3 screenOffset;
    private Text coinRate;
    /// <summary>
    /// Consecutive frames with the spinner stopped after input has begun; more than 25 ends the
    /// round.
    /// </summary>
    private int endCount = 0;

    private GameObject guideAni;
    private Vector3 right;
    private Vector3 left;
    private Vector3 position1;
    private Vector3 position2;


    private Text leftSwap;

    private Image clothA;
    private Image[] clothBs;
    private Image[] clothCs;
    private GameObject customRoot;

    private Image slowMain;
    private Image fastMain;


    /// <summary>
    /// Number of pooled coins PlayCoinGetAni launches for each level.
    /// </summary>
    public enum CoinNum
    {
        less = 10,
        normal = 20,
        more = 40
    }

    private GameObject coinPrefab;

    private GameObject coinTarget;

    private Button quickOver;

    private GameObject coinFactory;

    private GameObject highScoreEff;

    /// <summary>
    /// Each effect flag limits its effect to once per round; StartGame clears both.
    /// </summary>
    private bool havePlayedHighScoreEff = false;


    private bool havePlayedHighRateEff = false;
    private Color highRateColor;

    private Text highRateText;

    public MainGamePanel() : base("MainGamePanel")
    {
    }

    /// <summary>
    /// Child objects are resolved before anything reads them. isGameOver starts true so Update
    /// cannot end a round before the first touch. The two change handlers are run once by hand to
    /// fill the display before they are subscribed.
    /// </summary>
    protected override void OnInit()
    {
        havePlayedHighScoreEff = false;
        havePlayedHighRateEff = false;
        startTweencoin = false;
        inputCount = 0;
        highScoreEff = gameObject.FindChild("HighScoreEff");
        quickOver = gameObject.FindChild<Button>("QuickOver");
        highRateText = gameObject.FindChild<Text>("HighRateText");
        highRateColor = highRateText.color;
        coinPrefab = gameObject.FindChild("CoinPrefab");
        coinFactory = gameObject.FindChild("CoinFactory");
        coinTarget = gameObject.FindChild("CoinTarget");
        tempColor = new Color(1, 1, 1, 1);
        // Registers the scene's coin object as the pool template that PlayCoinGetAni pops from.
        PoolManagerUtils.CreatePrefabPool(PoolManagerUtils.PoolKey.CoinPrefab, coinPrefab);

        #region 底板
        slowMain = gameObject.FindChild<Image>("SlowMain");
        fastMain = gameObject.FindChild<Image>("FastMain");
        #endregion

        totleRotate = 0;
        right = new Vector3(-1, 1, 1);
        left = new Vector3(1, 1, 1);
        leftSwap = gameObject.FindChild<Text>("LeftSwap");
        guideAni = gameObject.FindChild("Ani");
        coinRate = gameObject.FindChild<Text>("CoinRate");
        coinText = gameObject.FindChild<Text>("CoinText");
        speedText = gameObject.FindChild<Text>("SpeedText");
        scoreText = gameObject.FindChild<Text>("ScoreText");
        scoreSlider = gameObject.FindChild<Slider>("ScoreSlider");
        main = gameObject.FindChild("Main");
        customRoot = gameObject.FindChild("CustomRoot");
        isMouseDown = false;
        isGameOver = true;

        InitDatas();
        position1 = new Vector3(0, -320);
        position2 = new Vector3(0, -400);
        clothA = main.FindChild<Image>("A");
        clothBs = new Image[3];
        clothBs[0] = main.FindChild<Image>("B1");
        clothBs[1] = main.FindChild<Image>("B2");
        clothBs[2] = main.FindChild<Image>("B3");
        clothCs = new Image[3];
        clothCs[0] = main.FindChild<Image>("C1");
        clothCs[1] = main.FindChild<Image>("C2");
        clothCs[2] = main.FindChild<Image>("C3");
        OnSpinSpriteChange(null);
        OnHighScoreChange(null);
        Player.main.onSpinSpriteChange.AppendCalls(OnSpinSpriteChange);
        Player.main.onHighScoreChange.AppendCalls(OnHighScoreChange);
        SetCloth();
        StartGame(false);
        BindButton(quickOver, QuickOverClick, ButtonAniType.shake, true);
        BindButton(coinTarget.GetComponent<Button>(), () => { UIManager.CreatePanel<RechargePanel>(true); }, ButtonAniType.shake, true);
    }

    /// <summary>
    /// Zeroing speed stops Update from adding rotation after OnGameOver has taken the score and
    /// reset totleRotate.
    /// </summary>
    private void QuickOverClick()
    {
        quickOver.gameObject.SetActive(false);
        speed = 0;
        OnGameOver();
    }

    /// <summary>
    /// An empty SpinSprite selects the custom spinner: the default loop sound plays, customRoot is
    /// shown and the base and three layers come from customCloth. Otherwise the named sprite's "a"
    /// and "b" images fill the slow and fast layers.
    /// </summary>
    public void SetCloth()
    {
        if (string.IsNullOrEmpty(Player.main.SpinSprite))
        {
            SoundControl.Instance.PlaySoundBG("fidget_sounds/fidget_loop_01");
            customRoot.gameObject.SetActive(true);
            SetBase();
            SetClothA();
            SetClothB();
            SetClothC();
        }
        else
        {
            BindImage(fastMain, UtilTools.StringBuilder("Spinners/", Player.main.SpinSprite, "b"));
            BindImage(slowMain, UtilTools.StringBuilder("Spinners/", Player.main.SpinSprite, "a"));
            customRoot.gameObject.SetActive(false);
            // For example, SpinSprite "spinner3" gives the sound "fidget_sounds/fidget_loop_3".
            SoundControl.Instance.PlaySoundBG(UtilTools.StringBuilder("fidget_sounds/fidget_loop_", Player.main.SpinSprite.Replace("spinner", string.Empty)));
        }
    }

    /// <summary>
    /// Resets the round state for a new game, re-enables the upgrade panels and, if showAD is true,
    /// schedules an interstitial ad.
    /// </summary>
    public void StartGame(bool showAD = true)
    {
        ///开场
        var panel = UIManager.GetPanelScript<UpgradePanel>();
        leftSwap.gameObject.SetActive(true);
        if (panel != null)
        {
            panel.SetAllPanelState(true);
        }
        havePlayedHighScoreEff = false;
        havePlayedHighRateEff = false;
        // Alpha 0 hides the high-rate text until Update fades it back in.
        highRateColor.a = 0;
        highRateText.color = highRateColor;
        inputCount = 5;
        quickOver.gameObject.SetActive(false);
        // Moves the guide to its upper slot; OnPointerUp moves it down to position2 when
        // inputCount reaches 4.
        guideAni.GetComponent<RectTransform>().DOLocalMoveY(position1.y, 0.5f);
        leftSwap.gameObject.SetActive(false);
        if (showAD)
        {
            // The "Wait5sAD" key lets a mouse press, a pointer down or game over cancel the ad
            // before it fires.
            TimerManager.AddDelayTimer("Wait5sAD", 5, (args) =>
            {
                AdManager.Instance.ShowAD(AdManager.AdType.Interstitial, AdManager.AwardType.Mine);
                Debug.Log("SHOW");
            });
        }
    }

    private void OnHighScoreChange(object[] args)
    {
        coinRate.text = UtilTools.StringBuilder("x", Player.main.coinRate);
    }

    private void OnSpinSpriteChange(object[] args)
    {
        SetCloth();
    }

    protected override void OnClose(bool pushSelf)
    {
        // Removes the three handlers added in OnInit and InitDatas, so Player.main stops calling
        // into the closed panel.
        Player.main.onCoinChange.RemoveCalls(OnCoinChanged);
        Player.main.onSpinSpriteChange.RemoveCalls(OnSpinSpriteChange);
        Player.main.onHighScoreChange.RemoveCalls(OnHighScoreChange);
    }

    private void InitDatas()
    {
        coinText.text = Player.main.Coin.ToString();
        lastCoin = Player.main.Coin;
        Player.main.onCoinChange.AppendCalls(OnCoinChanged);
    }

    private int lastCoin;

    /// <summary>
    /// Only decreases such as spending are shown at once. Increases are left for TweenCoinText,
    /// which counts up from lastCoin when a coin lands.
    /// </summary>
    private void OnCoinChanged(object[] args)
    {
        int arg = (int)args[0];
        if (arg < lastCoin)
        {
            coinText.text = arg.ToString();
            lastCoin = arg;
        }
    }

    /// <summary>
    /// Cross-fades the slow and fast images. Below 20 only the slow image shows, and from 60 only
    /// the fast one. In between the fast alpha is linear: for speed 30 it is (30-20)/40 = 0.25, and
    /// the slow alpha is 0.75.
    /// </summary>
    private void ChangeSpriteBySpeed(float speed)
    {
        if (speed < 20)
        {
            tempColor.a = 1;
            slowMain.color = tempColor;
            slowMain.gameObject.SetActive(true);
            fastMain.gameObject.SetActive(false);
        }
        else if (speed >= 60)
        {
            tempColor.a = 1;
            fastMain.color = tempColor;
            fastMain.gameObject.SetActive(true);
            slowMain.gameObject.SetActive(false);
        }
        else
        {
            tempColor.a = (speed - 20) / 40;
            fastMain.color = tempColor;
            tempColor.a = 1 - tempColor.a;
            slowMain.color = tempColor;
            fastMain.gameObject.SetActive(true);
            slowMain.gameObject.SetActive(true);
        }
    }


    void Update()
    {
        // Any press cancels the pending interstitial timer started by StartGame.
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            TimerManager.Destroy("Wait5sAD");
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdManager.Instance.ExitGame();
        }
        // A zero time scale, such as the one RechargePanel sets, freezes all spin logic.
        if (Time.timeScale == 0)
        {
            return;
        }
        if (speed > 0 && !isGameOver)
        {
            isGameOver = false;
        }
        // While the warm-up swipe is held, speed follows the drag directly at twice inPutSpeed.
        // OnMouseMove caps that at half of maxSpeed, so speed reaches at most maxSpeed.
        if (isMouseDown)
        {
            OnMouseMove();
            if (inputCount == 5 && isMouseDown == true)
            {
                speed = inPutSpeed*2;
            }
        }


        // After release, the summed drag becomes a single impulse; this step is skipped while
        // inputCount is 4.
        if (inputCount != 4)
        {
            if (isMouseDown == false)
            {
                if (sunInputSpeed != 0)
                {
                    // The impulse is four times the average frame speed. For example, a sum of 30
                    // over 10 frames gives an average of 3 and an inPutSpeed of 12, clamped to
                    // ±1.1 × maxSpeed.
                    inPutSpeed = sunInputSpeed*4 / averangeIndex;
                    if (inPutSpeed > Player.main.maxSpeed * 1.1f)
                        inPutSpeed = Player.main.maxSpeed * 1.1f;
                    if (inPutSpeed < -Player.main.maxSpeed * 1.1f)
                        inPutSpeed = -Player.main.maxSpeed * 1.1f;
                    // A push in the current direction never slows the spinner, because speed keeps
                    // the larger magnitude. A push against it, or from rest, replaces speed with
                    // twice the impulse.
                    if (speed * inPutSpeed > 0)
                    {
                        if (inPutSpeed > 0)
                        {
                            speed = Mathf.Max(speed, inPutSpeed * 2);
                        }
                        else
                        {
                            speed = Mathf.Min(speed, inPutSpeed * 2);
                        }
                    }
                    else
                    {
                        speed = inPutSpeed*2;
                    }
                    sunInputSpeed = 0;
                }
            }
        }
        if (inputCount == 5 && isMouseDown == true)
        {
        }
        else
        {
            // Friction is twice resistance per frame above 10 and resistance below it, clamped so
            // speed stops at zero instead of reversing. With resistance 0.5, speed 12 becomes 11
            // and speed 0.3 becomes 0.
            if (Mathf.Abs(speed) > 10)
            {
                if (speed > 0)
                {
                    if (speed - Player.main.resistance * 2 > 0)
                        speed -= Player.main.resistance * 2;
                    else
                    {
                        speed = 0;
                    }
                }
                else if (speed < 0)
                {
                    if (speed + Player.main.resistance * 2 < 0)
                        speed += Player.main.resistance * 2;
                    else
                    {
                        speed = 0;
                    }
                }
            }
            else
            {
                if (speed > 0)
                {
                    if (speed - Player.main.resistance > 0)
                        speed -= Player.main.resistance;
                    else
                    {
                        speed = 0;
                    }
                }
                else if (speed < 0)
                {
                    if (speed + Player.main.resistance < 0)
                        speed += Player.main.resistance;
                    else
                    {
                        speed = 0;
                    }
                }
            }
        }
        ChangeSpriteBySpeed(speed);
        // Transform.Rotate takes degrees, so speed is degrees per frame around the screen axis.
        main.transform.Rotate(Vector3.forward * speed);

        // Rotation made while holding the warm-up swipe does not count toward the score.
        if (inputCount == 5 && isMouseDown == true)
        {
        }
        else
        {
            totleRotate += Mathf.Abs(speed);
        }
        // With no swipes left and the spinner slowing below 8, the quick-end button is offered
        // only if the score has not beaten the high score.
        if (inputCount == 0 && !isGameOver && speed < 8 )
        {
            if ((int)(totleRotate / 720) <= Player.main.HighScore)
                quickOver.gameObject.SetActive(true);
            else
            {
                quickOver.gameObject.SetActive(false);
            }
        }
        // The swipe guide is shown until every swipe has been used.
        guideAni.SetActive(inputCount == 0 ? false : true);
        scoreText.text = ((int)(totleRotate / 720)).ToString();
        // Sound pitch scales with speed, with 1 at speed 20; for example, speed 30 gives 1.5, and
        // anything above 60 is fixed at 3.
        float pitch = 1;
        if (Mathf.Abs(speed) > 60)
            pitch = 3;
        else
        {
            pitch = Mathf.Abs(speed) / 20;
        }
        SoundControl.Instance.SetBGPitch(pitch);
        // Counts still frames only after the warm-up and while not holding, so a paused touch
        // never ends the round.
        if (speed == 0 && !isGameOver && !isMouseDown && inputCount != 5)
        {
            endCount++;
            if (endCount > 25)
            {
                this.OnGameOver();
            }
        }
        else
        {
            endCount = 0;
        }
        // Mirrors the guide on x to point along the spin direction; at zero speed it keeps its
        // last facing.
        if (speed > 0)
        {
            guideAni.transform.localScale = right;
        }
        else if (speed < 0)
        {
            guideAni.transform.localScale = left;
        }

        // The displayed speed is the absolute degrees per frame times 7, truncated.
        speedText.text = ((int)(Mathf.Abs(speed * 7))).ToString();
        // Fills the slider toward the score divided by coinRate × 25. For example, with coinRate
        // 2, 50 points fill it. It moves 80% of the remaining gap each frame.
        scoreSlider.value = Mathf.Lerp(scoreSlider.value, totleRotate / (Player.main.coinRate * 25 * 720), 0.8f);

        // Fades the high-rate text in over 0.5 s, once per round, when the slider's target passes
        // 1.
        if (!havePlayedHighRateEff && totleRotate > Player.main.coinRate * 25 * 720)
        {
            highRateColor.a = 1;
            highRateText.DOColor(highRateColor, 0.5f);
            havePlayedHighRateEff = true;
        }
        // A HighScore of 1 never triggers the celebration; otherwise beating it shows the effect,
        // plays applause and hides the effect after 5 s.
        if (!havePlayedHighScoreEff)
        {
            if ((int)(totleRotate / 720) > Player.main.HighScore &&Player.main.HighScore!=1)
            {
                havePlayedHighScoreEff = true;
                highScoreEff.SetActive(true);
                SoundControl.Instance.PlaySound("cheer_applause", 1);
                TimerManager.AddDelayTimer("DelayHideEff", 5, (args) => { highScoreEff.SetActive(false); });
            }
        }
        if (inputCount == 0)
        {
            // Within 10 points of the record the text counts the points still needed. For example,
            // HighScore 50 and score 45 give 50 + 1 - 45 = 6.
            if (Player.main.HighScore+1 - ((int) (totleRotate/720)) <= 10 && Player.main.HighScore!=1 )
            {
                if ((int) (totleRotate/720) <= Player.main.HighScore)
                    leftSwap.text = UtilTools.StringBuilder("还差 ", Player.main.HighScore + 1 - ((int)(totleRotate / 720f)),
                        " 破纪录");
            }
            if ((int)(totleRotate/720) > Player.main.HighScore && Player.main.HighScore!=1)
            {
                leftSwap.text = "<color=#FD5CBAFF>新纪录</color>";
            }
        }
    }

    /// <summary>
    /// Sets isGameOver first, so the still-frame counter in Update cannot call this again. The
    /// truncated score is added to Exp and totleRotate is cleared for the next round.
    /// </summary>
    private void OnGameOver()
    {
        isGameOver = true;
        var showScore = (int)(totleRotate / 720);
        Player.main.Exp += showScore;

        // A tie takes the record branch, so HighScore is rewritten with the same value and the
        // game-over panel is opened with true.
        if (Player.main.HighScore > showScore)
        {
            TimerManager.Destroy("Wait5sAD");
            UIManager.CreatePanel<GameOverPanel>(true, showScore, false);
        }
        else
        {
            // Scores above 100 can also open GoToPanel when Player allows it.
            if (showScore > 100 && Player.main.CanShowTaoBao())
            {
                UIManager.CreatePanel<GoToPanel>(true, UtilTools.StringBuilder("新纪录 ", showScore));
            }
            Player.main.HighScore = showScore;
            TimerManager.Destroy("Wait5sAD");
            UIManager.CreatePanel<GameOverPanel>(true, showScore, true);

        }
        totleRotate = 0;
    }

    /// <summary>
    /// Each press starts a fresh average. Once the swipes are used up, presses no longer set
    /// isMouseDown, so drags stop affecting speed.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData eventData)
    {
        averangeIndex = 0;
        inPutSpeed = 0;
        if (inputCount >0)
        {
            isMouseDown = true;
            lastPoint = Input.mousePosition;
            isGameOver = false;
        }
        TimerManager.Destroy("Wait5sAD");
    }

    /// <summary>
    /// During the warm-up, a release with less than 1 of drag speed is treated as a tap and does
    /// not use up a swipe.
    /// </summary>
    public virtual void OnPointerUp(PointerEventData eventData)
    {
        isMouseDown = false;
        if (inputCount == 5 && Mathf.Abs(inPutSpeed) < 1)
        {
            inPutSpeed = 0;
            return;
        }
        if (inputCount > 0)
        {
            inputCount--;
            if (inputCount > 0)
            {
                leftSwap.text = UtilTools.StringBuilder("剩余滑动次数：", inputCount);
                // Moving from 5 to 4 ends the warm-up: the guide drops to position2, the
                // remaining-swipes text appears and the upgrade panels are disabled.
                if (inputCount == 4)
                {
                    guideAni.GetComponent<RectTransform>().DOLocalMoveY(position2.y, 0.5f);
                    leftSwap.gameObject.SetActive(true);
                    UIManager.GetPanelScript<UpgradePanel>().SetAllPanelState(false);
                }
            }
            else
            {
                leftSwap.text = "完成";
            }
        }
    }
    float dir;
    Vector3 mouse, offSet;

    Vector3 lastPoint, currentPoint;

    long averangeIndex = 0;
    /// <summary>
    /// Turns one frame of pointer movement into a signed speed, from its distance and its direction
    /// around screenOffset.
    /// </summary>
    void OnMouseMove()
    {
        currentPoint = Input.mousePosition;
        mouse = currentPoint - screenOffset;
        offSet = currentPoint - lastPoint;


        // dir is +1 for drags going counterclockwise around screenOffset in screen coordinates and
        // -1 for clockwise ones. When a drag's two axes disagree, the larger component decides.
        // The four pointer quadrants and four drag directions cover every case, so dir is always
        // set.
        if (mouse.x >= 0 && mouse.y >= 0)
        {
            if (offSet.x < 0 && offSet.y >= 0)
            {
                dir = 1;
            }
            else if ((offSet.x < 0 && offSet.y < 0))
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y))
                {
                    dir = 1;
                }
                else
                {
                    dir = -1;
                }
            }
            else if ((offSet.x >= 0 && offSet.y >= 0))
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y))
                {
                    dir = -1;
                }
                else
                {
                    dir = 1;
                }
            }
            else if ((offSet.x >= 0 && offSet.y < 0))
            {
                dir = -1;
            }
        }

     
        else if (mouse.x >= 0 && mouse.y < 0)
        {

            if (offSet.x < 0 && offSet.y >= 0)
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y))
                {
                    dir = -1;
                }
                else
                {
                    dir = 1;
                }
            }
            else if ((offSet.x < 0 && offSet.y < 0))
            {
                
                dir = -1;
            }
            else if ((offSet.x >= 0 && offSet.y >= 0))
            {
                
                dir = 1;
            }
            else if ((offSet.x >= 0 && offSet.y < 0))
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y))
                {
                    dir = 1;
                }
                else
                {
                    dir = -1;
                }
            }
        }
        else if (mouse.x<0 && mouse.y<0)
        {
            if (offSet.x < 0 && offSet.y >= 0)
            {
                
                    dir = -1;
            }
            else if ((offSet.x < 0 && offSet.y < 0))
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y))
                {
                    dir = -1;
                }
                else
                {
                    dir = 1;
                }
            }
            else if ((offSet.x >= 0 && offSet.y >= 0))
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y))
                {
                    dir = 1;
                }
                else
                {
                    dir = -1;
                }
            }
            else if ((offSet.x >= 0 && offSet.y < 0))
            {
                dir = 1;
            }
        }
        else if (mouse.x < 0 && mouse.y >= 0)
        {
            if (offSet.x < 0 && offSet.y >= 0)
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y))
                {
                    dir = 1;
                }
                else
                {
                    dir = -1;
                }
            }
            else if ((offSet.x < 0 && offSet.y < 0))
            {
                dir = 1;
            }
            else if ((offSet.x >= 0 && offSet.y >= 0))
            {
                dir = -1;
            }
            else if ((offSet.x >= 0 && offSet.y < 0))
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y))
                {
                    dir = -1;
                }
                else
                {
                    dir = 1;
                }
            }
        }

        // Speed is 0.2 per pixel moved; for example, a 50-pixel move gives ±10.
        inPutSpeed = Vector3.Distance(currentPoint, lastPoint) *dir*0.2f;
        if (inputCount == 5)
        {
            if (inPutSpeed > Player.main.maxSpeed/2)
            {
                inPutSpeed = Player.main.maxSpeed/2;
            }
            if (inPutSpeed < -Player.main.maxSpeed/2)
            {
                inPutSpeed = -Player.main.maxSpeed/2;
            }
        }
        else
        {
            // The sum collects the value before clamping, so the release impulse sees the full
            // drag even when a frame's speed is capped at ±maxSpeed.
            sunInputSpeed += inPutSpeed;
            averangeIndex++;
            if (inPutSpeed > Player.main.maxSpeed)
            {
                inPutSpeed = Player.main.maxSpeed;
            }
            if (inPutSpeed < -Player.main.maxSpeed)
            {
                inPutSpeed = -Player.main.maxSpeed;
            }
        }
        if (inputCount != 5)
        {
            // After the warm-up each frame's value is boosted by half, so the 50-pixel example
            // becomes 15. The averaged impulse in Update is built from the unboosted sum instead.
            inPutSpeed *= 1.5f;
        }
        // Advancing lastPoint makes the next frame measure only new movement.
        lastPoint = currentPoint;
    }


    /// <summary>
    /// The fast image path is the base path with its last character replaced by 'b'; for example,
    /// "basea" becomes "baseb".
    /// </summary>
    private void SetBase()
    {
        BindImage(slowMain, Player.main.customCloth.ClothBase);
        char[] chars = Player.main.customCloth.ClothBase.ToCharArray();
        chars[chars.Length - 1] = 'b';
        BindImage(fastMain, new string(chars));
    }

    private void SetClothA()
    {
        BindImage(clothA, Player.main.customCloth.ClothA);
    }

    private void SetClothB()
    {
        BindImages(clothBs, Player.main.customCloth.ClothB);
    }

    private void SetClothC()
    {
        BindImages(clothCs, Player.main.customCloth.ClothC);
    }

    /// <summary>
    /// Each coin scatters to a random point around coinFactory, then flies to coinTarget, each leg
    /// eased by a curve from its MyCurve. On landing the coin returns to the pool and plays a
    /// sound.
    /// </summary>
    public void PlayCoinGetAni(CoinNum level)
    {
        for (int i = 0; i < (int) level; i += 1)
        {
            var coin = PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.CoinPrefab);
            coin.SetActive(true);
            coin.transform.AttachTo(coinFactory.transform);
            var pos = new Vector3(coinFactory.transform.position.x + Random.Range(-200f, 200f),
                coinFactory.transform.position.y + Random.Range(-100f, 100f));
            var curve = coin.GetComponent<MyCurve>();
            coin.GetComponent<RectTransform>().DOLocalMove(pos, Random.Range(0.2f, 0.4f)).SetEase(curve.curve1)
                .OnComplete(() =>
                {
                    coin.transform.DOMove(coinTarget.transform.position, Random.Range(0.4f, 0.8f)).SetEase(curve.curve2)
                        .OnComplete(() =>
                        {
                            // A coin that lands while no count tween is running starts one; later
                            // coins find the flag set and skip it.
                            if (!startTweencoin)
                            {
                                TweenCoinText();
                            }
                            PoolManagerUtils.PushPrefab(PoolManagerUtils.PoolKey.CoinPrefab, coin);
                            SoundControl.Instance.PlaySound("coin", 1);
                        });
                });
        }
    }

    private bool startTweencoin = false;

    /// <summary>
    /// Counts the coin text up from lastCoin to the current total over 0.3 s. On completion it
    /// stores that total in lastCoin and clears the flag, so the next landing coin can start
    /// another tween.
    /// </summary>
    public void TweenCoinText()
    {
        startTweencoin = true;
        int tempScore = lastCoin;
        DOTween.To(() => tempScore, x => tempScore = x, Player.main.Coin, 0.3f)
            .SetEase(Ease.InCubic).OnUpdate(() =>
            {
                coinText.text = tempScore.ToString();
            }).OnComplete(() =>
            {
                lastCoin = Player.main.Coin;
                startTweencoin = false;
            });
    }


    private int tempScore;

    private Color tempColor;

    public static int tjmini = 0;
}
