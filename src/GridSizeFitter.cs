/*
 * Enables the same object's LoopScrollRect, which starts its per-frame cell filling.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 列表适配后开启循环列表
/// </summary>
public class GridSizeFitter : MonoBehaviour
{
    public void StartFit()
    {
        GetComponent<LoopScrollRect>().enabled = true;
    }
}
