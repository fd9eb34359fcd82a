/*
 * Base for UI components that wire up named children. Buttons get a single click listener with
 * optional shake and sound, texts and images are filled in, and tab groups switch so the selected
 * tab's panel and highlight show while the previous tab's hide. Lookups by name go through
 * FindChild, which also finds inactive children.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 界面基类：绑定按钮、文字、图片和页签
/// </summary>
public class UIBase : MonoBehaviour
{
    public enum ButtonAniType { none, shake }

    protected ToggleTab lastTab;

    protected void BindButton(string name, UnityAction call, ButtonAniType ani = ButtonAniType.none, bool playSound = false)
    {
        BindButton(gameObject.FindChild<Button>(name), call, ani, playSound);
    }

    /// <summary>
    /// 绑定按钮，替换之前的监听
    /// </summary>
    protected void BindButton(Button btn, UnityAction call, ButtonAniType ani = ButtonAniType.none, bool playSound = false)
    {
        // Only listeners added at runtime are removed; listeners set up in the Inspector stay.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            if (ani == ButtonAniType.shake)
            {
                // The shake tilts the button to 10 degrees and back over 0.1 seconds in total,
                // while call runs at once rather than after the motion.
                btn.transform.DORotate(new Vector3(0, 0, 10), 0.05f).OnComplete(() => btn.transform.DORotate(Vector3.zero, 0.05f));
            }
            if (playSound)
            {
                SoundControl.Instance.PlaySound("button_click");
            }
            call();
        });
    }

    protected void BindText(string name, string text)
    {
        gameObject.FindChild<Text>(name).text = text;
    }

    protected void BindImage(Image img, string path, Action callback = null)
    {
        ResourceManager.LoadRes(path, args =>
        {
            img.sprite = args[0] as Sprite;
            if (callback != null)
            {
                callback();
            }
        });
    }

    protected void BindImages(Image[] imgs, string path, Action callback = null)
    {
        foreach (Image img in imgs)
        {
            // callback runs once for each image, after that image's load.
            BindImage(img, path, callback);
        }
    }

    /// <summary>
    /// 绑定页签，返回每个页签的选中方法
    /// </summary>
    protected List<Action> BindTab(ToggleTab[] tabs)
    {
        List<Action> selects = new List<Action>();
        foreach (ToggleTab tab in tabs)
        {
            // Each closure captures its own tab, while lastTab is shared by every tab group on
            // this panel.
            Action select = () =>
            {
                if (lastTab != null)
                {
                    ShowTab(lastTab, false);
                }
                ShowTab(tab, true);
                lastTab = tab;
                if (tab.m_ToggleAction != null)
                {
                    tab.m_ToggleAction();
                }
            };
            BindButton(tab.m_TabBtn, () => select());
            // The list follows the order of tabs, so selects[i]() selects tab i from code, for
            // example to show a default tab.
            selects.Add(select);
        }
        return selects;
    }

    void ShowTab(ToggleTab tab, bool show)
    {
        if (tab.m_TabPanel != null)
        {
            tab.m_TabPanel.SetActive(show);
        }
        Color c = tab.m_ActiveObj.color;
        c.a = 1;//关闭时被淡出
        tab.m_ActiveObj.color = c;
        tab.m_ActiveObj.gameObject.SetActive(show);
    }

    public virtual void HideSelf()
    {
        Destroy(gameObject);
    }
}
