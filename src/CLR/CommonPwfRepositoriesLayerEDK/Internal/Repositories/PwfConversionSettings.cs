/*
 * Holds MinDate, a shared lower-bound date set once by the static constructor.
 */
using System;

internal class PwfConversionSettings
{
    public static DateTime MinDate;

    // Static methods
    static PwfConversionSettings()
    {
        DateTime time = new DateTime(0x6d9, 1, 1, 0, 0, 0);
        MinDate = time;
    }

}
