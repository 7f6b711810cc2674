/*
 * Maps a safety architecture category and an average diagnostic coverage level to a fixed column
 * of PFHd values keyed by MTTFd, and reports whether such a column exists. Both public methods
 * first expand the requested coverage into an ordered list of levels to try. For each level they
 * build a Combination key and stop at the first key present in the static table, so
 * FindLookupColumn and IsValidCombination agree for every input. The table holds seven columns, is
 * filled once by the static initializer and is not modified here. Within each column the MTTFd
 * keys rise while PFHd falls, and the key ranges differ: CatB covers 3 to 27, Cat1 30 to 100, Cat2
 * and Cat3 3 to 100, and Cat4 30 to 2500.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

/// <summary>
/// Lookup table for PFHd values according to ISO 13849-1:2015 Standard.
/// Values at intersections of MTTFd-values and Diagnostic coverage are tabled here.
/// Maps from Architecture + DC|MTTFd to a PFHd value
/// </summary>
internal static class IsoPfhdLookUp
{
    /// <summary>
    /// Lists PFHd values per MTTFd.
    /// Keys are architecture-DC combinations.
    /// </summary>
    private static readonly Dictionary<Combination, LookupColumn> Table = new()
    {
        {
            new Combination(ArchitectureIso.CatB, DcAvg.None), new LookupColumn
            {
                { 3.0, new Pfhd(3.8E-5) },
                { 3.3, new Pfhd(3.46E-5) },
                { 3.6, new Pfhd(3.17E-5) },
                { 3.9, new Pfhd(2.93E-5) },
                { 4.3, new Pfhd(2.65E-5) },
                { 4.7, new Pfhd(2.43E-5) },
                { 5.1, new Pfhd(2.24E-5) },
                { 5.6, new Pfhd(2.04E-5) },
                { 6.2, new Pfhd(1.84E-5) },
                { 6.8, new Pfhd(1.68E-5) },
                { 7.5, new Pfhd(1.52E-5) },
                { 8.2, new Pfhd(1.39E-5) },
                { 9.1, new Pfhd(1.25E-5) },
                { 10, new Pfhd(1.14E-5) },
                { 11, new Pfhd(1.04E-5) },
                { 12, new Pfhd(9.51E-6) },
                { 13, new Pfhd(8.78E-6) },
                { 15, new Pfhd(7.61E-6) },
                { 16, new Pfhd(7.13E-6) },
                { 18, new Pfhd(6.34E-6) },
                { 20, new Pfhd(5.71E-6) },
                { 22, new Pfhd(5.19E-6) },
                { 24, new Pfhd(4.76E-6) },
                { 27, new Pfhd(4.23E-6) }
            }
        },
        {
            new Combination(ArchitectureIso.Cat1, DcAvg.None), new LookupColumn
            {
                { 30, new Pfhd(3.8E-6) },
                { 33, new Pfhd(3.46E-6) },
                { 36, new Pfhd(3.17E-6) },
                { 39, new Pfhd(2.93E-6) },
                { 43, new Pfhd(2.65E-6) },
                { 47, new Pfhd(2.43E-6) },
                { 51, new Pfhd(2.24E-6) },
                { 56, new Pfhd(2.04E-6) },
                { 62, new Pfhd(1.84E-6) },
                { 68, new Pfhd(1.68E-6) },
                { 75, new Pfhd(1.52E-6) },
                { 82, new Pfhd(1.39E-6) },
                { 91, new Pfhd(1.25E-6) },
                { 100, new Pfhd(1.14E-6) }
            }
        },
        {
            new Combination(ArchitectureIso.Cat2, DcAvg.Low), new LookupColumn
            {
                { 3.0, new Pfhd(2.58E-5) },
                { 3.3, new Pfhd(2.33E-5) },
                { 3.6, new Pfhd(2.13E-5) },
                { 3.9, new Pfhd(1.95E-5) },
                { 4.3, new Pfhd(1.76E-5) },
                { 4.7, new Pfhd(1.60E-5) },
                { 5.1, new Pfhd(1.47E-5) },
                { 5.6, new Pfhd(1.33E-5) },
                { 6.2, new Pfhd(1.19E-5) },
                { 6.8, new Pfhd(1.08E-5) },
                { 7.5, new Pfhd(9.75E-6) },
                { 8.2, new Pfhd(8.87E-6) },
                { 9.1, new Pfhd(7.94E-6) },
                { 10, new Pfhd(7.18E-6) },
                { 11, new Pfhd(6.44E-6) },
                { 12, new Pfhd(5.84E-6) },
                { 13, new Pfhd(5.33E-6) },
                { 15, new Pfhd(4.53E-6) },
                { 16, new Pfhd(4.21E-6) },
                { 18, new Pfhd(3.68E-6) },
                { 20, new Pfhd(3.26E-6) },
                { 22, new Pfhd(2.93E-6) },
                { 24, new Pfhd(2.65E-6) },
                { 27, new Pfhd(2.32E-6) },
                { 30, new Pfhd(2.06E-6) },
                { 33, new Pfhd(1.85E-6) },
                { 36, new Pfhd(1.67E-6) },
                { 39, new Pfhd(1.53E-6) },
                { 43, new Pfhd(1.37E-6) },
                { 47, new Pfhd(1.24E-6) },
                { 51, new Pfhd(1.13E-6) },
                { 56, new Pfhd(1.02E-6) },
                { 62, new Pfhd(9.06E-7) },
                { 68, new Pfhd(8.17E-7) },
                { 75, new Pfhd(7.31E-7) },
                { 82, new Pfhd(6.61E-7) },
                { 91, new Pfhd(5.88E-7) },
                { 100, new Pfhd(5.28E-7) }
            }
        },
        {
            new Combination(ArchitectureIso.Cat2, DcAvg.Medium), new LookupColumn
            {
                { 3.0, new Pfhd(1.99E-5) },
                { 3.3, new Pfhd(1.79E-5) },
                { 3.6, new Pfhd(1.62E-5) },
                { 3.9, new Pfhd(1.48E-5) },
                { 4.3, new Pfhd(1.33E-5) },
                { 4.7, new Pfhd(1.20E-5) },
                { 5.1, new Pfhd(1.10E-5) },
                { 5.6, new Pfhd(9.87E-6) },
                { 6.2, new Pfhd(8.80E-6) },
                { 6.8, new Pfhd(7.93E-6) },
                { 7.5, new Pfhd(7.10E-6) },
                { 8.2, new Pfhd(6.43E-6) },
                { 9.1, new Pfhd(5.71E-6) },
                { 10, new Pfhd(5.14E-6) },
                { 11, new Pfhd(4.53E-6) },
                { 12, new Pfhd(4.04E-6) },
                { 13, new Pfhd(3.64E-6) },
                { 15, new Pfhd(3.01E-6) },
                { 16, new Pfhd(2.77E-6) },
                { 18, new Pfhd(2.37E-6) },
                { 20, new Pfhd(2.06E-6) },
                { 22, new Pfhd(1.82E-6) },
                { 24, new Pfhd(1.62E-6) },
                { 27, new Pfhd(1.39E-6) },
                { 30, new Pfhd(1.21E-6) },
                { 33, new Pfhd(1.06E-6) },
                { 36, new Pfhd(9.39E-7) },
                { 39, new Pfhd(8.40E-7) },
                { 43, new Pfhd(7.34E-7) },
                { 47, new Pfhd(6.49E-7) },
                { 51, new Pfhd(5.80E-7) },
                { 56, new Pfhd(5.10E-7) },
                { 62, new Pfhd(4.43E-7) },
                { 68, new Pfhd(3.90E-7) },
                { 75, new Pfhd(3.40E-7) },
                { 82, new Pfhd(3.01E-7) },
                { 91, new Pfhd(2.61E-7) },
                { 100, new Pfhd(2.29E-7) }
            }
        },
        {
            new Combination(ArchitectureIso.Cat3, DcAvg.Low), new LookupColumn
            {
                { 3.0, new Pfhd(1.26E-5) },
                { 3.3, new Pfhd(1.13E-5) },
                { 3.6, new Pfhd(1.03E-5) },
                { 3.9, new Pfhd(9.37E-6) },
                { 4.3, new Pfhd(8.39E-6) },
                { 4.7, new Pfhd(7.58E-6) },
                { 5.1, new Pfhd(6.91E-6) },
                { 5.6, new Pfhd(6.21E-6) },
                { 6.2, new Pfhd(5.53E-6) },
                { 6.8, new Pfhd(4.98E-6) },
                { 7.5, new Pfhd(4.45E-6) },
                { 8.2, new Pfhd(4.02E-6) },
                { 9.1, new Pfhd(3.57E-6) },
                { 10, new Pfhd(3.21E-6) },
                { 11, new Pfhd(2.81E-6) },
                { 12, new Pfhd(2.49E-6) },
                { 13, new Pfhd(2.23E-6) },
                { 15, new Pfhd(1.82E-6) },
                { 16, new Pfhd(1.67E-6) },
                { 18, new Pfhd(1.41E-6) },
                { 20, new Pfhd(1.22E-6) },
                { 22, new Pfhd(1.07E-6) },
                { 24, new Pfhd(9.47E-7) },
                { 27, new Pfhd(8.04E-7) },
                { 30, new Pfhd(6.94E-7) },
                { 33, new Pfhd(5.94E-7) },
                { 36, new Pfhd(5.16E-7) },
                { 39, new Pfhd(4.53E-7) },
                { 43, new Pfhd(3.87E-7) },
                { 47, new Pfhd(3.35E-7) },
                { 51, new Pfhd(2.93E-7) },
                { 56, new Pfhd(2.52E-7) },
                { 62, new Pfhd(2.13E-7) },
                { 68, new Pfhd(1.84E-7) },
                { 75, new Pfhd(1.57E-7) },
                { 82, new Pfhd(1.35E-7) },
                { 91, new Pfhd(1.14E-7) },
                { 100, new Pfhd(1.01E-7) }
            }
        },
        {
            new Combination(ArchitectureIso.Cat3, DcAvg.Medium), new LookupColumn
            {
                { 3.0, new Pfhd(6.09E-6) },
                { 3.3, new Pfhd(5.41E-6) },
                { 3.6, new Pfhd(4.86E-6) },
                { 3.9, new Pfhd(4.40E-6) },
                { 4.3, new Pfhd(3.89E-6) },
                { 4.7, new Pfhd(3.48E-6) },
                { 5.1, new Pfhd(3.15E-6) },
                { 5.6, new Pfhd(2.80E-6) },
                { 6.2, new Pfhd(2.47E-6) },
                { 6.8, new Pfhd(2.20E-6) },
                { 7.5, new Pfhd(1.95E-6) },
                { 8.2, new Pfhd(1.74E-6) },
                { 9.1, new Pfhd(1.53E-6) },
                { 10, new Pfhd(1.36E-6) },
                { 11, new Pfhd(1.18E-6) },
                { 12, new Pfhd(1.04E-6) },
                { 13, new Pfhd(9.21E-7) },
                { 15, new Pfhd(7.44E-7) },
                { 16, new Pfhd(6.76E-7) },
                { 18, new Pfhd(5.67E-7) },
                { 20, new Pfhd(4.85E-7) },
                { 22, new Pfhd(4.21E-7) },
                { 24, new Pfhd(3.70E-7) },
                { 27, new Pfhd(3.10E-7) },
                { 30, new Pfhd(2.65E-7) },
                { 33, new Pfhd(2.30E-7) },
                { 36, new Pfhd(2.01E-7) },
                { 39, new Pfhd(1.78E-7) },
                { 43, new Pfhd(1.54E-7) },
                { 47, new Pfhd(1.34E-7) },
                { 51, new Pfhd(1.19E-7) },
                { 56, new Pfhd(1.03E-7) },
                { 62, new Pfhd(8.84E-8) },
                { 68, new Pfhd(7.68E-8) },
                { 75, new Pfhd(6.62E-8) },
                { 82, new Pfhd(5.79E-8) },
                { 91, new Pfhd(4.94E-8) },
                { 100, new Pfhd(4.29E-8) }
            }
        },
        {
            new Combination(ArchitectureIso.Cat4, DcAvg.High), new LookupColumn
            {
                { 30, new Pfhd(9.54E-8) },
                { 33, new Pfhd(8.57E-8) },
                { 36, new Pfhd(7.77E-8) },
                { 39, new Pfhd(7.11E-8) },
                { 43, new Pfhd(6.37E-8) },
                { 47, new Pfhd(5.76E-8) },
                { 51, new Pfhd(5.26E-8) },
                { 56, new Pfhd(4.73E-8) },
                { 62, new Pfhd(4.22E-8) },
                { 68, new Pfhd(3.80E-8) },
                { 75, new Pfhd(3.41E-8) },
                { 82, new Pfhd(3.08E-8) },
                { 91, new Pfhd(2.74E-8) },
                { 100, new Pfhd(2.47E-8) },
                { 110, new Pfhd(2.23E-8) },
                { 120, new Pfhd(2.03E-8) },
                { 130, new Pfhd(1.87E-8) },
                { 150, new Pfhd(1.61E-8) },
                { 160, new Pfhd(1.50E-8) },
                { 180, new Pfhd(1.33E-8) },
                { 200, new Pfhd(1.19E-8) },
                { 220, new Pfhd(1.08E-8) },
                { 240, new Pfhd(9.81E-9) },
                { 270, new Pfhd(8.67E-9) },
                { 300, new Pfhd(7.76E-9) },
                { 330, new Pfhd(7.04E-9) },
                { 360, new Pfhd(6.44E-9) },
                { 390, new Pfhd(5.94E-9) },
                { 430, new Pfhd(5.38E-9) },
                { 470, new Pfhd(4.91E-9) },
                { 510, new Pfhd(4.52E-9) },
                { 560, new Pfhd(4.11E-9) },
                { 620, new Pfhd(3.70E-9) },
                { 680, new Pfhd(3.37E-9) },
                { 750, new Pfhd(3.05E-9) },
                { 820, new Pfhd(2.79E-9) },
                { 910, new Pfhd(2.51E-9) },
                { 1000, new Pfhd(2.28E-9) },
                { 1100, new Pfhd(2.07E-9) },
                { 1200, new Pfhd(1.90E-9) },
                { 1300, new Pfhd(1.75E-9) },
                { 1500, new Pfhd(1.51E-9) },
                { 1600, new Pfhd(1.42E-9) },
                { 1800, new Pfhd(1.26E-9) },
                { 2000, new Pfhd(1.13E-9) },
                { 2200, new Pfhd(1.03E-9) },
                { 2300, new Pfhd(9.85E-10) },
                { 2400, new Pfhd(9.44E-10) },
                { 2500, new Pfhd(9.06E-10) }
            }
        }
    };

    /// <summary>
    /// Finds a lookup column for a given architecture and DC|MTTFd.
    /// Diagnostic coverage FailSafe is not possible, as it doesn't fall into the scope of ISO 13849-1:2015.
    /// See ISO 13849-1:2015 table 7 GESCHATZT/ESTIMATED from page 68 for resources.
    /// </summary>
    public static Dictionary<double, Pfhd>? FindLookupColumn(ArchitectureIso category, DcAvg dcAverage)
    {
        // The expanded list is never empty and always starts with the requested level itself, so
        // an exact match wins over any fallback; only High adds a second entry, Medium.
        var dcAvgsByRestrictiveness = GetLessRestrictiveDcAvgs(dcAverage);

        // Order decides the result because the first variant with a column is returned. For Cat2
        // with High there is no (Cat2, High) key, so the loop moves on to Medium and returns the
        // Cat2/Medium column, where MTTFd 10 gives 5.14E-6. Cat4 with High matches on the first
        // pass.
        foreach (var dcAvgVariant in dcAvgsByRestrictiveness)
        {
            // A new key instance is built on each pass, yet it still finds the stored entry.
            // Combination derives from Tuple, whose Equals and GetHashCode compare the two
            // components rather than the object reference.
            var combination = new Combination(category, dcAvgVariant);

            // Checking first keeps the indexer from throwing KeyNotFoundException for combinations
            // the table lacks, such as CatB with Low.
            if (Table.ContainsKey(combination))
            {
                // Returns the stored LookupColumn instance itself, typed as its Dictionary base,
                // so every caller receives the same object the static table holds.
                return Table[combination];
            }
        }

        // Reached when no variant has a column, e.g. Cat4 with Medium (only Cat4/High exists),
        // Cat1 with Low, or Cat2 with None. Callers must handle null; IsValidCombination returns
        // false for exactly these inputs.
        return null;
    }

    /// <summary>
    /// Gets a list of DcAvgs in order based on given dc average.
    /// The list contains less restrictive variants of dc al well as dcAverage.
    /// The dcAverage is at the same time the most restrictive variant,
    /// as there is no lookup table possible for anything more restrictive.
    /// </summary>
    /// <returns>List of DcAvgs in order</returns>
    private static List<DcAvg> GetLessRestrictiveDcAvgs(DcAvg dcAverage)
    {
        // Each arm returns a newly created list. None, Low and Medium map only to themselves and
        // never fall back. High falls back to Medium, which is how Cat2 and Cat3, whose columns
        // stop at Medium, still get a value for High: Cat3 with High at MTTFd 10 yields 1.36E-6
        // from the Cat3/Medium column. Any DcAvg value other than these four lands in the default
        // arm and is treated as None. CatB or Cat1 then resolve to their None column, while Cat2,
        // Cat3 and Cat4 get no column.
        return dcAverage switch
        {
            DcAvg.None => [DcAvg.None],
            DcAvg.Low => [DcAvg.Low],
            DcAvg.Medium => [DcAvg.Medium],
            DcAvg.High => [DcAvg.High, DcAvg.Medium],
            _ => [DcAvg.None] // Default to none if unknown
        };
    }

    /// <summary>
    /// Checks if the lookup table contains a lookup column for a given architecture and DC|MTTFd.
    /// </summary>
    /// <returns><code>true</code> if a column exists, <code>false</code> if it doesn't</returns>
    public static bool IsValidCombination(ArchitectureIso category, DcAvg dcAverage)
    {
        // Uses the same expansion as FindLookupColumn, so this answer matches whether that method
        // would return a column. The two loops must be kept in step when either changes.
        var dcAvgsByRestrictiveness = GetLessRestrictiveDcAvgs(dcAverage);
        // Walks the variants in the same order as the lookup path, so the first present key
        // decides the outcome in both methods.
        foreach (var dcAvgVariant in dcAvgsByRestrictiveness)
        {
            // Relies on the same component-wise Tuple equality as the lookup path, since the key
            // is rebuilt here rather than taken from the table.
            var combination = new Combination(category, dcAvgVariant);

            // A single present variant is enough. For example, Cat3 with High is valid through the
            // Cat3/Medium column, even though no Cat3/High key exists.
            if (Table.ContainsKey(combination))
            {
                // Stops at the first hit without touching the column, so a true result says
                // nothing about which MTTFd keys the column contains.
                return true;
            }
        }
        // False when every variant misses, for example Cat4 with Low, CatB with Medium, or Cat2
        // with a value that the default arm turns into None.
        return false;
    }

    /// <summary>
    /// Named subclass of Dictionary&lt;double, Pfhd&gt; that adds no members, so the table's nested
    /// collection initializers read as columns. It is handed to callers as its base type. Keys are
    /// MTTFd values matched exactly as doubles, so a value lying between two keys, such as 10.5, is
    /// not itself present in any column.
    /// </summary>
    private sealed class LookupColumn : Dictionary<double, Pfhd>;

    /// <summary>
    /// Table key pairing an architecture with a coverage level. The primary constructor passes both
    /// arguments to the Tuple base, where they become Item1 and Item2. Deriving from Tuple gives
    /// value equality and hashing over both components, which every lookup depends on because keys
    /// are rebuilt per call.
    /// </summary>
    private sealed class Combination(ArchitectureIso category, DcAvg dcAverage) : Tuple<ArchitectureIso, DcAvg>(category, dcAverage);
}
