/*
 * Bootstraps the game in Start. It sets up the SDK, adds the manager components, initialises the
 * UI, loads the player and creates the opening panels. It then writes the icon and share images as
 * PNG files for later sharing. Quit saves player data and the offline start time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using BelviNia.TJAndroid;
using BelviNia.TJIOS;
public class Launch : MonoBehaviour
{
    public Texture2D Icon;
    public Texture2D ShareImage;
    public static string IconPath = null;
    public static string ImagePath;
    // Use this for initialization
    void Start()
    {
        TJSDKBase.Instance.Setup();
        // Screen centre with integer division, for example 1080x1920 gives (540, 960, 0) and an
        // odd width of 1081 also gives 540.
        MainGamePanel.screenOffset = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        PoolManagerUtils.Init();
        Application.targetFrameRate = 60;
        gameObject.AddComponent<TimerManager>();
        gameObject.AddComponent<SoundControl>().Init();
        // AdManager.Init starts its 2 s banner timer from here. GameAddSet is added after it, so
        // its Start runs once AdManager.Instance is set.
        gameObject.AddComponent<AdManager>().Init();
        gameObject.AddComponent<GameAddSet>();
        // Must come before GameStart, which creates panels through UIManager.
        UIManager.Init();

        GameStart();

        IconPath = Application.persistentDataPath + "/Icon.png";
        // Overwrites the file on every launch. EncodeToPNG requires the texture to be readable in
        // its import settings.
        System.IO.File.WriteAllBytes(IconPath, Icon.EncodeToPNG());
        ImagePath = Application.persistentDataPath + "/ShareImage.png";
        System.IO.File.WriteAllBytes(ImagePath, ShareImage.EncodeToPNG());


    }

    void InitTJSDK()
    {
    }
    private void GameStart()
    {
        // Player.Init must run first, because every later call uses Player.main.
        Player.Init();
        Player.main.RequestPayInfo();
        Player.main.CheckInPercent();
        UIManager.CreatePanel<MainGamePanel>();
        UIManager.CreatePanel<UpgradePanel>();
        CheckOffLineReward();
        UIManager.CreatePanel<HealthPanel>(true);
    }

    private void CheckOffLineReward()
    {
        if (Player.main == null)
            return;

        int rewardCoin = Player.main.GetOffLineRewardCoin();
        // Any nonzero value, negative included, opens the offline reward panel.
        if (rewardCoin != 0)
        {
            UIManager.CreatePanel<OfflineRewardPanel>(true, rewardCoin);
        }

    }



    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJSDKBase.Instance.QuitGame();
            PlayerPrefs.Save();
        }
    }

    void OnApplicationQuit()
    {
        Player.main.SaveData();

        Player.main.SaveOffLineStartTime();


        TimerManager.ClearTimer();
    }


    void OnApplicationFocus(bool focusStatus)
    {
    }

    long timetick;
    void OnApplicationPause(bool pauseStatus)
    {
        // Runs on both pause and resume, since the flag is not checked.
        timetick = DateTime.Now.Ticks;



    }
}
