/*
 * Gives whole milliseconds since the Unix epoch in UTC; the long cast drops any fraction.
 */
using System;

public static class DateTimeHelper
{
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static long CurrentUnixTimeMillis()
    {
        return (long)(DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
    }
}
