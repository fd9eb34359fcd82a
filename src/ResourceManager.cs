/*
 * Loads assets synchronously from Resources by path and hands them to a callback at once; when
 * nothing loads at that path, or LoadGameObject gets a non-GameObject, the callback is never
 * called, so callers get no failure signal.
 */
using UnityEngine;
using System;

public class ResourceManager
{
    /// <summary>
    /// 加载游戏对象
    /// </summary>
    /// <param name="path">Path.模板的名字</param>
    /// <param name="callback">Callback.回调</param>
    public static void LoadGameObject(string path, Action<GameObject> callback)
    {
        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            callback(go);
        }
    }

    /// <summary>
    /// 加载资源，Text？Sprite？什么资源都可以。
    /// </summary>
    /// <param name="path">Path.加载的路径</param>
    /// <param name="callback">Callback.加载后回调的方法</param>
    public static void LoadRes(string path, Action<object[]> callback)
    {
        object go = Resources.Load(path);
        if (go != null)
        {
            callback(new object[] { go });
        }
    }
}
