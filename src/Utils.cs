using System;

public static class Utils
{
    /// <summary>
    /// 当前时间戳, true 为毫秒, false 为秒
    /// </summary>
    public static long GetNowTime(bool isMillisecond)
    {
        long ms = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        return isMillisecond ? ms : ms / 1000;
    }
}
