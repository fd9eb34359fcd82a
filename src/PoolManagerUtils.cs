/*
 * Keeps one pool per PoolKey under an inactive PoolRoot. A template object is moved in as the
 * prefab; PopPrefab then reuses a stored object or clones the template, and PushPrefab deactivates
 * an object and stores it again. Init must run before any other call, and CreatePrefabPool must
 * run before Pop or Push on that key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池，回收的对象放在隐藏的池根节点下
/// </summary>
public static class PoolManagerUtils
{
    public enum PoolKey { CoinPrefab, SpriRoot, SpriRoot2 }

    class Pool
    {
        public GameObject holder;
        public GameObject prefab;
        public bool activeOnPop;
        public Stack<GameObject> free = new Stack<GameObject>();
    }

    static Dictionary<PoolKey, Pool> pools;
    static GameObject root;

    public static void Init()
    {
        pools = new Dictionary<PoolKey, Pool>();
        root = new GameObject("PoolRoot");
        root.SetActive(false);
    }

    /// <summary>
    /// 用界面里的模板建池，模板移出界面
    /// </summary>
    public static void CreatePrefabPool(PoolKey key, GameObject prefab, bool activeOnPop = true)
    {
        Pool old;
        // Rebuilding a key destroys the old holder, together with its template and every stored
        // object.
        if (pools.TryGetValue(key, out old))
        {
            GameObject.Destroy(old.holder);
        }
        Pool pool = new Pool { holder = new GameObject(key.ToString()), prefab = prefab, activeOnPop = activeOnPop };
        pool.holder.transform.SetParent(root.transform, false);
        prefab.transform.SetParent(pool.holder.transform, false);
        pools[key] = pool;
    }

    public static GameObject PopPrefab(PoolKey key)
    {
        Pool pool = pools[key];
        // Either way the object stays under the hidden holder, so the caller must reparent it
        // before it can be seen.
        GameObject go = pool.free.Count > 0 ? pool.free.Pop() : GameObject.Instantiate(pool.prefab, pool.holder.transform);
        if (pool.activeOnPop)
        {
            go.SetActive(true);
        }
        return go;
    }

    public static void PushPrefab(PoolKey key, GameObject go)
    {
        Pool pool = pools[key];
        go.SetActive(false);
        go.transform.SetParent(pool.holder.transform, false);
        pool.free.Push(go);
    }
}
