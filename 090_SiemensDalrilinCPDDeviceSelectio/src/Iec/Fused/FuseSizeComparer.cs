using System.Text.RegularExpressions;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;

/// <summary>
/// Descending order comparer for fuse size
/// </summary>
public partial class FuseSizeComparer : IComparer<string>
{
    /// <summary>
    /// Descending order of fuse size, descending order NH0 < NH0X < NH00 < NH00X < ... < NH404 < NH44
    /// <br/>- 'NH' must be placed at the first
    /// <br/>- string of zeros 'NH0,NH00,NH000,NH0000,...' is placed at the later of comparing string 'NH{sizeNumber}'
    /// <br/>- string of letter is gerenally placed later size number, for example NH00 and NH0X, NH00 is larger
    /// </summary>
    public static FuseSizeComparer Instance { get; } = new FuseSizeComparer();
    /// <summary>
    /// The pattern is anchored, so only a size made of "NH" followed by zeros alone counts as all-zeros.
    /// For example, NH00 matches but NH0X does not.
    /// </summary>
    [GeneratedRegex("^NH0+$")]
    private static partial Regex GetFuseSizeZerosRegex();

    /// <inheritdoc/>
    public int Compare(string? x, string? y)
    {
        // Reference or ordinal equality, including both values being null, is treated as equal.
        if (x == y)
        {
            return 0;
        }
        // Null values sort after every non-null value.
        if (x != null && y == null)
        {
            return -1;
        }
        if (x == null)
        {
            return 1;
        }

        var isAllZerosX = GetFuseSizeZerosRegex().IsMatch(x);
        var isAllZerosY = GetFuseSizeZerosRegex().IsMatch(y);

        // Sizes matching the zeros pattern sort before all other sizes.
        if (isAllZerosX && !isAllZerosY)
        {
            return -1;
        }
        if (!isAllZerosX && isAllZerosY)
        {
            return 1;
        }
        if (isAllZerosX && isAllZerosY)
        {
            // Among two sizes that both match, the longer one sorts first. For example, NH00 comes
            // before NH0.
            return -x.Length.CompareTo(y.Length);
        }
        // All remaining sizes are ordered by ordinal character comparison.
        return string.CompareOrdinal(x, y);
    }
}
