/*
 * Helpers for searching a GameObject's descendants by name and for reparenting; UIBase and
 * LoopScrollRect locate named children through FindChild.
 */
using UnityEngine;

/// <summary>
/// 扩展方法
/// </summary>
public static class Extensions
{
    /// <summary>
    /// 在所有子孙节点中按名字查找（含未激活的）
    /// </summary>
    public static GameObject FindChild(this GameObject go, string name)
    {
        // The search is depth-first, so a match deep under an earlier child wins over a direct
        // child that comes later.
        foreach (Transform child in go.transform)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindChild(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static T FindChild<T>(this GameObject go, string name) where T : Component
    {
        GameObject found = FindChild(go, name);
        return found == null ? null : found.GetComponent<T>();
    }

    public static void AttachTo(this Transform t, Transform parent)
    {
        // Passing false keeps the local position, rotation and scale rather than the world
        // placement.
        t.SetParent(parent, false);
    }
}
