/*
 * Runs a list of callbacks in the order they were added, each with the same args.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 多播回调
/// </summary>
public class UserDelegate
{
    List<Action<object[]>> calls = new List<Action<object[]>>();

    public void AppendCalls(Action<object[]> call)
    {
        calls.Add(call);
    }

    public void RemoveCalls(Action<object[]> call)
    {
        calls.Remove(call);
    }

    public void ExecuteCalls(params object[] args)
    {
        // The loop runs over a copy, so callbacks added during a run wait for the next call.
        foreach (Action<object[]> call in calls.ToArray())
        {
            if (calls.Contains(call))//执行中可能被移除
            {
                call(args);
            }
        }
    }
}
