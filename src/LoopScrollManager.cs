/*
 * Static helpers that set up and refresh a LoopScrollRect. Start fills in the item count and the
 * spawn, despawn, fill and move callbacks on the component before it runs, so the rect can reuse a
 * small set of item objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LoopScrollManager
{
    //对象放入
    public delegate void LoopScrollCallBack(GameObject item, int index);
    public delegate void DespawnCallBack(Transform item, int index);
    public delegate GameObject SpawnCallBack();
    public delegate void MoveDirCallback(MoveDirection dir);
    /// <summary>
    /// 初始化列表
    /// </summary>
    /// <param name="component">循环列表组件</param>
    /// <param name="totalCount">列表总数</param>
    /// <param name="callBack">对象放入回调</param>
    /// <param name="despawnCall">对象放回回调</param>
	public static void Start(LoopScrollRect component, int totalCount, LoopScrollCallBack callBack, DespawnCallBack despawnCall, SpawnCallBack spawnCall, MoveDirCallback moveCall = null)
    {
        // Every helper here does nothing when the component is null.
        if (component == null)
            return;
        // Clears old cells before the new count and callbacks are assigned, so cells from the
        // previous data are not reused with them.
        component.ClearCells();
        component.totalCount = totalCount;
        component.m_callBack = callBack;
        component.m_despawnCallBack = despawnCall;
        component.m_spawnCallBack = spawnCall;
        component.m_moveCallback = moveCall;

        // When a GridSizeFitter is attached, StartFit is called instead of enabling the component
        // here.
        GridSizeFitter fit = component.GetComponent<GridSizeFitter>();
        if (fit != null)
            fit.StartFit();
        else
            component.enabled = true;
    }

    public static void Clear(LoopScrollRect component)
    {
        if (component != null)
        {
            component.ClearCells();
        }
    }

    public static void RefreshData(LoopScrollRect component)
    {
        if (component != null)
        {
            component.RefreshData();
        }
    }
}
