/*
 * Shows the end-of-round results: score, best score, coin payout, and a coin level from 0.3 and
 * 0.6 cut-offs of score/best. OnOpen also triggers an interstitial ad with an award on every third
 * game. Collect credits the coins, restarts the main game with a coin animation, and saves.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameOverPanel : PanelLogic
{
    /// <summary>
    /// Static, so the count is kept across panel instances. Because it starts at 0, games 0, 3, 6
    /// and so on get the Fee50 award.
    /// </summary>
    private static int gamecount = 0;

    GameObject highScoreText;
    int score;
    MainGamePanel.CoinNum coinLevel;

    GameObject adImage;

    public GameOverPanel() : base("GameOverPanel")
    {
    }

    protected override void OnInit()
    {
    }

    protected override void OnOpen(params object[] showParams)
    {
        SoundControl.Instance.PlaySound("game_over_b", 1f);

        highScoreText = gameObject.FindChild("HighScoreText");
        // Expects showParams[0] to be the int score and showParams[1] a bool that is true for a
        // new high score.
        score = (int)showParams[0];
        var highScore = (bool)showParams[1];
        highScoreText.SetActive(highScore);
        adImage = gameObject.FindChild("AdImage");

        BindText("CurrentScore", score.ToString());
        BindText("HighScore", UtilTools.StringBuilder("最高： ", Player.main.HighScore));
        BindText("Rewards", score.ToString());
        BindText("CoinRate", UtilTools.StringBuilder("x", Player.main.coinRate));
        BindText("CollectCoinText", (score * Player.main.coinRate).ToString());
        BindButton("Collect", Collect, ButtonAniType.shake);

        // For example, a score of 45 against a best of 100 gives 0.45, which is normal. A score of
        // 0 with a best of 0 gives NaN, which fails both tests and lands on more.
        float rate = (float)score / Player.main.HighScore;
        if (rate < 0.3f)
        {
            coinLevel = MainGamePanel.CoinNum.less;
        }
        else if (rate < 0.6f && rate >= 0.3f)
        {
            coinLevel = MainGamePanel.CoinNum.normal;
        }
        else
        {
            coinLevel = MainGamePanel.CoinNum.more;
        }
        BindButton("Share", Share, ButtonAniType.shake);

        AdManager.Instance.ShowAD(AdManager.AdType.Interstitial, gamecount % 3 == 0 ? AdManager.AwardType.Fee50 : AdManager.AwardType.None);
        ZalmelioComtroller.instance.zalmelioIcon.gameObject.SetActive(false);
        BelviNia.TJAndroid.ZalmeLioAd.TJMain.Instance.FreshAdData(BelviNia.TJAndroid.ZalmeLioAd.ADTYPE.icon);

        gamecount++;
         
        SetTaoBao();
    }

    void SetTaoBao()
    {
        adImage.gameObject.SetActive(Player.main.CanShowTaoBao());
        BindText("VidioCoin", Player.main.GetVedioCoin().ToString());
        //bind ad
        BindButton("GetCoinByVidio", () =>
        {
            AdManager.Instance.ShowAD(AdManager.AdType.Incentivized, AdManager.AwardType.Mine);
        }, ButtonAniType.shake);
    }

    void Share()
    {
    }

    void Collect()
    {
        SoundControl.Instance.PlaySound("coin_collect_click", 1f);
        // The payout is score times coinRate, matching the CollectCoinText shown in OnOpen.
        Player.main.Coin += score * Player.main.coinRate;
        var script = UIManager.GetPanelScript<MainGamePanel>();
        if (script != null)
        {
            script.StartGame(true);
            script.PlayCoinGetAni(coinLevel);
        }
        StartCoroutine(ZalmelioComtroller.instance.ChanckStateIcon());
        HideSelf();
        // Saves only after the coins are added and the main panel has restarted.
        Player.main.SaveData();
    }

    void Update()
    {

    }
}
