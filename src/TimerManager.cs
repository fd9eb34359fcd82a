/*
 * Runs named timers from one static dictionary, which this component's Update steps with
 * Time.deltaTime; adding under a key that already exists replaces that timer. A timer fires at
 * most once per frame, calls either call or countCall with its args, and is removed once its count
 * reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器管理，同名计时器会被替换
/// </summary>
public class TimerManager : MonoBehaviour
{
    class Timer
    {
        public float interval;
        public float left;
        public int count;//剩余次数，-1为无限
        public Action<object[]> call;
        public Action<int, object[]> countCall;
        public object[] args;
    }

    static Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

    static void Add(string key, float interval, int count, Action<object[]> call, Action<int, object[]> countCall, object[] args)
    {
        timers[key] = new Timer { interval = interval, left = interval, count = count, call = call, countCall = countCall, args = args };
    }

    /// <summary>
    /// 延时调用一次
    /// </summary>
    public static void AddDelayTimer(string key, float seconds, Action<object[]> call, params object[] args)
    {
        Add(key, seconds, 1, call, null, args);
    }

    /// <summary>
    /// 间隔重复调用
    /// </summary>
    public static void AddTimerRepeat(string key, float interval, Action<object[]> call, object[] args)
    {
        Add(key, interval, -1, call, null, args);
    }

    /// <summary>
    /// 每秒倒数，回调剩余秒数直到0
    /// </summary>
    public static void AddTimerCount(string key, int seconds, Action<int, object[]> call, object[] args)
    {
        // Example: seconds 3 calls back with 2, 1 and 0 at one-second steps, while seconds 0 fires
        // once with 0.
        Add(key, 1, seconds, null, call, args);
    }

    public static void Destroy(string key)
    {
        timers.Remove(key);
    }

    public static void ClearTimer()
    {
        timers.Clear();
    }

    void Update()
    {
        // The loop walks a copy, so callbacks may add, remove or replace timers.
        foreach (KeyValuePair<string, Timer> pair in new List<KeyValuePair<string, Timer>>(timers))
        {
            Timer t = pair.Value, now;
            if (!timers.TryGetValue(pair.Key, out now) || now != t)
            {
                continue;//回调中已移除或替换
            }
            t.left -= Time.deltaTime;
            if (t.left > 0.0001f)//避免浮点误差多等一帧
            {
                continue;
            }
            // The overshoot carries over: interval 1 with left at -0.02 gives 0.98, which keeps
            // the long-run timing.
            t.left += t.interval;
            if (t.count > 0)
            {
                t.count--;
            }
            // The timer is removed before its callback runs, so the callback may add a new timer
            // under the same key.
            if (t.count == 0)
            {
                timers.Remove(pair.Key);
            }
            if (t.countCall != null)
            {
                t.countCall(t.count, t.args);
            }
            else
            {
                t.call(t.args);
            }
        }
    }
}
