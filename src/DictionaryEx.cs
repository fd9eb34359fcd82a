/*
 * A Dictionary that also records its keys in insertion order in mList. Add, Remove, Clear and the
 * indexer setter keep mList and the base dictionary in step.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// These members hide the base ones rather than override them. A call made through a plain
/// Dictionary reference changes only the base and leaves mList out of date.
/// </summary>
public class DictionaryEx<TKey, TValue> : Dictionary<TKey, TValue>
{
    public List<TKey> mList = new List<TKey>();
    public DictionaryEx()
    {
    }
    public void Add(TKey tkey, TValue tvalue)
    {
        // A duplicate key makes base.Add throw before mList.Add, so the list gains no duplicate.
        base.Add(tkey, tvalue);
        mList.Add(tkey);
    }
    public bool Remove(TKey tkey)
    {
        mList.Remove(tkey);
        return base.Remove(tkey);
    }
    public TValue this[TKey tkey]
    {
        get
        {
            return base[tkey];
        }
        set
        {
            if (ContainsKey(tkey))
            {
                base[tkey] = value;
            }
            else
            {
                Add(tkey, value);
            }
        }
    }
    public bool ContainsKey(TKey tkey)
    {

        // A linear search of mList, not a hash lookup.
        return mList.Contains(tkey);
    }
    public void Clear()
    {
        mList.Clear();
        base.Clear();
    }
}
