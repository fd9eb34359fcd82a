/*
 * Owns the Canvas root, sized 720 by 1280, and one open panel per PanelLogic type. On first use
 * CreatePanel loads the panel prefab and instantiates it under the Canvas; otherwise it reuses the
 * open panel. Either way it then moves the panel on top and opens it. PanelLogic.HideSelf calls
 * Remove to drop the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理
/// </summary>
public static class UIManager
{
    static GameObject canvas;
    static Dictionary<Type, PanelLogic> panels = new Dictionary<Type, PanelLogic>();

    public static void Init()
    {
        canvas = new GameObject("Canvas");
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(720, 1280);
        panels.Clear();
    }

    /// <summary>
    /// 打开界面，已打开的置顶并重新OnOpen
    /// </summary>
    public static T CreatePanel<T>(bool isPopup = false, params object[] showParams) where T : PanelLogic
    {
        T panel = GetPanelScript<T>();
        bool isNew = panel == null;
        if (isNew)
        {
            // The prefab path is ResourceDefine.UIPath plus the type name, and a component of type
            // T is added when the prefab lacks one.
            ResourceManager.LoadGameObject(ResourceDefine.UIPath + typeof(T).Name, prefab =>
            {
                GameObject go = GameObject.Instantiate(prefab, canvas.transform);
                panel = go.GetComponent<T>();
                if (panel == null)
                {
                    panel = go.AddComponent<T>();
                }
            });
            panels[typeof(T)] = panel;
        }
        // As the last sibling, the panel draws over the other panels.
        panel.transform.SetAsLastSibling();
        panel.Open(isNew, showParams);
        return panel;
    }

    public static T GetPanelScript<T>() where T : PanelLogic
    {
        PanelLogic panel;
        panels.TryGetValue(typeof(T), out panel);
        return panel == null ? null : (T)panel;
    }

    internal static void Remove(PanelLogic panel)
    {
        panels.Remove(panel.GetType());
    }
}
