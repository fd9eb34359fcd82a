/*
 * Waits for the SDK's ad-location callback. When the state is Open, it polls every 2 s until an
 * interstitial is ready and then hands off to AdManager.ShowTJAP, which waits another 0.5 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

using BelviNia.TJAndroid;
using BelviNia.TJAndroid.Ads;
using BelviNia.TJIOS;

public class GameAddSet : MonoBehaviour
{

    public static GameAddSet instance = null;



    public static int tjmini;
    static Action dl;

    public GameAddSet()
    {
    }

    void Awake()
    {
        instance = this;

    }
    void Start()
    {

        // The callback can arrive at any time after Start; a state other than Open shows nothing.
        TJSDKBase.Instance.SetAdLocCallBack(() =>
            {
                Debug.Log("接收到屏蔽回调:" + TJSDKBase.Instance.GetAdLocState());
                if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
                {
                    StartCoroutine(ShowTJAp());
                }
            });
    }
    IEnumerator ShowTJAp()
    {
        while (!TJSDKBase.Instance.IsInsertReady())
        {
            yield return new WaitForSeconds(2f);
        }
        if (TJSDKBase.Instance.IsInsertReady())
        {
            // Needs AdManager.Init to have run, or Instance is null here.
            AdManager.Instance.ShowTJAP();
        }

    }



}
