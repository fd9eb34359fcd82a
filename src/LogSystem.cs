/*
 * Passes messages unchanged to Unity's Debug log, as info or as errors.
 */
using UnityEngine;

/// <summary>
/// 日志
/// </summary>
public static class LogSystem
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }

    public static void LogError(string msg)
    {
        Debug.LogError(msg);
    }
}
