/*
 * Converts local DateTime ticks into whole seconds, minutes, hours and days, each by integer
 * division of the previous unit.
 */
using System;
using UnityEngine;

public class TimeUtils
{
    private static long GetCurrentTime()
    {
        return System.DateTime.Now.Ticks;
    }

    public static long GetCurrentSecond()
    {
        // 10e6 is 10,000,000 ticks of 100 ns, which is one second.
        return GetCurrentTime() / (long)10e6;
    }

    public static long GetCurrentMinute()
    {
        return GetCurrentSecond() / 60;
    }

    public static long GetHour()
    {
        return GetCurrentMinute() / 60;
    }

    public static long GetDay()
    {
        return GetHour() / 24;
    }

}
