/*
 * One tab for UIBase.BindTab: its button, an optional panel, a highlight image and an action run
 * on selection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 页签
/// </summary>
public class ToggleTab
{
    public Button m_TabBtn;
    public GameObject m_TabPanel;
    public Image m_ActiveObj;
    public Action m_ToggleAction;
}
