/*
 * Gives wall-clock time in seconds from DateTime ticks, and the seconds elapsed since this class's
 * static fields were first initialized.
 */
using System;
using UnityEngine;
//Obfuscator: Name Change Ready
#pragma warning disable 219

public static class SystemTime
{
    public static double time
    {
        get
        {
            long l_ticks = DateTime.Now.Ticks;
            double d_ticks = (double)l_ticks;
            // A tick is 100 ns, so 1e-7 converts ticks to seconds: 25,000,000 ticks gives 2.5.
            double conversion_factor = 1e-7;
            double time = d_ticks * conversion_factor;

            return time;
        }
    }
    private static double _timeAtLaunch = SystemTime.time;
    public static double timeSinceLaunch
    {
        get
        {
            return SystemTime.time - _timeAtLaunch;
        }
    }
}
