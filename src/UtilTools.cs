/// <summary>
/// 工具方法
/// </summary>
public static class UtilTools
{
    public static string StringBuilder(params object[] args)
    {
        // Null arguments become empty text.
        return string.Concat(args);
    }

    /// <summary>
    /// HH:mm:ss
    /// </summary>
    public static string TimeFormat(int seconds)
    {
        // Example: 3725 gives 01:02:05; hours are not wrapped, so 360000 gives 100:00:00.
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary>
    /// mm:ss
    /// </summary>
    public static string TimeFormatWithoutHour(int seconds)
    {
        // Minutes are not wrapped: 3725 gives 62:05.
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    public static long LongParse(string s, long defaultValue)
    {
        long value;
        // Null, empty, non-numeric or out-of-range text gives defaultValue.
        return long.TryParse(s, out value) ? value : defaultValue;
    }
}
