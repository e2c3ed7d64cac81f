using System;
using Xunit;

// The module keeps native state in statics, as the native half does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Lays out native memory as the native half of AMFP does.
internal static unsafe class Native
{
    /// <summary>
    /// Tests that leave a field unwritten expect it to read back as zero, null or empty.
    /// </summary>
    public static byte* Record(uint size) => (byte*)Module1.@new(size);

    /// <summary>
    /// A text slot is four bytes wide, which is why text offsets in the tests step by 4.
    /// </summary>
    public static void Text(byte* record, int offset, string text) => Module1.SetString((ATL.CSimpleStringT*)(record + offset), text);

    /// <summary>
    /// An FF_DATE is four bytes: day and month as sbyte, year as short.
    /// </summary>
    public static void Date(byte* record, int offset, DateTime date) =>
        *(FF_DATE*)(record + offset) = new FF_DATE { day = (sbyte)date.Day, month = (sbyte)date.Month, year = (short)date.Year };

    public static void Amount(byte* record, int offset, double value) => *(double*)(record + offset) = value;

    public static sbyte* Ansi(string text)
    {
        // Each char keeps only its low byte, and the names passed in are ASCII. One extra byte
        // holds the terminating zero.
        sbyte* buffer = (sbyte*)Module1.@new((uint)text.Length + 1u);
        for (int i = 0; i < text.Length; i++)
            buffer[i] = (sbyte)text[i];
        buffer[text.Length] = 0;
        return buffer;
    }
}
