using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;

/// <summary>
/// Container class, that encapsulates multiple <see cref="SinamicsTableEntry" /> with a common motor size (power and SINAMICS type variations).
/// </summary>
public class GroupedSinamicsTableEntry
{
    /// <summary>
    /// Initializes a new instance of the <see cref="GroupedSinamicsTableEntry"/> class from a wildcard, a culture and a collection of <see cref="SinamicsTableEntry"/>.
    /// </summary>
    /// <param name="wildcard">Wildcard for identifying the connectable SINAMICS configuration options.</param>
    /// <param name="culture">Current culture for formatting.</param>
    /// <param name="entries">Backing collection of table entries</param>
    public GroupedSinamicsTableEntry(CPD.Common.MlfbRegex wildcard, CultureInfo culture, IReadOnlyList<SinamicsTableEntry> entries)
    {
        Wildcard = wildcard;
        Culture = culture;
        Entries = entries;
        // SinamicsProduct is taken from the first entry only, so all entries are expected to share
        // it; an empty or null list leaves it null.
        SinamicsProduct = entries?.FirstOrDefault()?.SinamicsProduct;
        // A SortedSet drops duplicate powers and keeps them ascending, so entries differing only
        // in phase or current show one power; null entries give an empty set.
        Powers = new SortedSet<double>(entries?.Select(e => e.Power) ?? Enumerable.Empty<double>());
    }

    /// <summary>
    /// Wildcard for identifying the connectable SINAMICS configuration options.
    /// </summary>
    public CPD.Common.MlfbRegex Wildcard { get; }

    /// <summary>
    /// SINAMICS type of all contained entries.
    /// </summary>
    public string SinamicsProduct { get; }

    /// <summary>
    /// Current culture (for formatting).
    /// </summary>
    public CultureInfo Culture { get; }

    /// <summary>
    /// All contained table entries (for being able to sort them by e.g. current).
    /// </summary>
    public IReadOnlyList<SinamicsTableEntry> Entries { get; }

    /// <summary>
    /// Sorted set of all powers of the contained table entries.
    /// </summary>
    public IReadOnlySet<double> Powers { get; }

    /// <summary>
    /// Converts the grouped table to a readable string.
    /// </summary>
    /// <returns>A readable string.</returns>
    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append(Wildcard.ToUserFriendlyString());
        builder.Append(" (");
        // The product name and its trailing space are omitted when absent, giving e.g. "pattern
        // (1.5 kW/2.2 kW)" instead of a leading blank.
        if (!string.IsNullOrEmpty(SinamicsProduct))
        {
            builder.Append(SinamicsProduct);
            builder.Append(' ');
        }

        builder.Append($"{string.Join("/", Powers.Select(FormatPower))}");
        builder.Append(')');
        return builder.ToString();
    }

    private string FormatPower(double power)
    {
        // Formats with the stored culture rather than the thread culture, so 1.5 becomes "1,5 kW"
        // under a German culture.
        return string.Create(Culture, $"{power} kW");
    }
}
