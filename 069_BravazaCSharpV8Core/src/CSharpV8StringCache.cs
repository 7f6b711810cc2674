/*
 * Interns strings through two direct-mapped tables, a small one and a large one, each a power of
 * two in size. A string's XxHash3 hash picks one slot. A hit returns the stored instance; a miss
 * allocates the string and overwrites that slot, evicting whatever was there. The tables use no
 * locking.
 */
using System.Buffers;
using System.Globalization;
using System.IO.Hashing;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bravaza.CSharpV8.Core;

public sealed class CSharpV8StringCache
{
    readonly int _smallSize;
    readonly int _largeSize;
    readonly ulong _smallMask;
    readonly ulong _largeMask;
    readonly string?[] _smallData;
    readonly string?[] _largeData;

    public CSharpV8StringCache(int minimumSmallSize, int minimumLargeSize)
    {
        // Sizes are rounded up to a power of two with a minimum of 2, so masking by size-1 gives a
        // valid index. For example, 100 becomes 128 with mask 127, and 0 becomes 2.
        _smallSize = (int)BitOperations.RoundUpToPowerOf2((uint)Math.Max(2, minimumSmallSize));
        _largeSize = (int)BitOperations.RoundUpToPowerOf2((uint)Math.Max(2, minimumLargeSize));
        _smallMask = (uint)(_smallSize - 1);
        _largeMask = (uint)(_largeSize - 1);
        _smallData = new string[_smallSize];
        _largeData = new string[_largeSize];
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public string GetOrAddSmall(ReadOnlySpan<char> text)
    {
        // Empty input is never stored and always returns string.Empty.
        if (text.Length == 0)
            return string.Empty;

        // The hash covers the raw UTF-16 bytes of the span. The ordinal comparison that follows
        // guards against two texts sharing a slot.
        ulong hash = XxHash3.HashToUInt64(MemoryMarshal.Cast<char,byte>(text));
        int i = (int)(hash & _smallMask);
        var s = _smallData[i];
        if (s is not null && text.Equals(s, StringComparison.Ordinal))
            return s;
        var x = text.ToString();
        _smallData[i] = x;
        return x;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public string GetOrAddLarge(ReadOnlySpan<char> text)
    {
        if (text.Length == 0)
            return string.Empty;

        ulong hash = XxHash3.HashToUInt64(MemoryMarshal.Cast<char,byte>(text));
        int i = (int)(hash & _largeMask);
        var s = _largeData[i];
        if (s is not null && text.Equals(s, StringComparison.Ordinal))
            return s;
        var x = text.ToString();
        _largeData[i] = x;
        return x;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public string GetOrAddSmall(double number)
    {
        // Formats into a stack buffer so a cached hit allocates nothing. If formatting doesn't
        // fit, the fallback string is returned without being cached.
        Span<char> span = stackalloc char[64];
        if (number.TryFormat(span, out int length, default, CultureInfo.InvariantCulture))
        {
            var text = span.Slice(0, length);
            return GetOrAddSmall(text);
        }
        return number.ToString(CultureInfo.InvariantCulture);
    }
}
