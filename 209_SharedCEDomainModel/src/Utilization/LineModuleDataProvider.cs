/*
 * Looks up tabulated line module utilization values by line module type, performance level,
 * construction, supply voltage and frame size, and sums them for parallel connections. The
 * constructor fills five fixed lookup tables, and the methods only read them afterwards. The int
 * overload of GetLineModuleParallelUtilization starts from the single-module value of
 * GetLineModuleUtilization. It then adds one value from the bool overload for each further
 * connection. Any combination missing from the tables yields null rather than an exception.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainModel.Utilization;

/// <summary>
///     Provides the utilization values for the line modules according to the data of catalogue LE20 from 06/2025.
/// </summary>
public sealed class LineModuleDataProvider
{
    /// <summary>
    /// Booksize table, also reused for combi construction in the single-module lookup.
    /// </summary>
    private readonly Dictionary<BooksizeKey, double?> _booksizeAndCombiValues;
    private readonly Dictionary<ChassisKey, double?> _chassisValuesUntil480V;
    /// <summary>
    /// Chassis values when the supply system reports above 480 V; it differs from the table up to
    /// 480 V only for Smart at Medium, with 6.9 instead of 6.3.
    /// </summary>
    private readonly Dictionary<ChassisKey, double?> _chassisValuesAbove480V;
    private readonly Dictionary<BooksizeKey, double?> _bookSizeValuesParallelConnected;
    /// <summary>
    /// Each tuple holds the increment for the first added parallel module and the increment for
    /// every module after it.
    /// </summary>
    private readonly Dictionary<ChassisKey, (double? FirstParwallel, double? SecondAndEachFurtherParallel)> _chassisValuesParallelConnected;

    public LineModuleDataProvider()
    {
        _booksizeAndCombiValues = new Dictionary<BooksizeKey, double?>
        {
            { new BooksizeKey(LineModule.Active, PerformanceLevel.Medium), 6.5 },
            { new BooksizeKey(LineModule.Smart, PerformanceLevel.Medium), 6.3 },
        };
        // Each chassis key stores a pair of frame sizes, but lookups build a key with a single
        // frame size, so a hit depends on how FrameSizeCollection's equality and hash code compare
        // a one-element collection with the stored pair.
        _chassisValuesUntil480V = new Dictionary<ChassisKey, double?>
        {
            { new ChassisKey(LineModule.Active, PerformanceLevel.Medium, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "F", "G" })), 6.5 },
            { new ChassisKey(LineModule.Active, PerformanceLevel.Low, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "H", "J" })), 4.6 },
            { new ChassisKey(LineModule.Smart, PerformanceLevel.Medium, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "F", "G" })), 6.3 },
            { new ChassisKey(LineModule.Smart, PerformanceLevel.Low, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "H", "J" })), 4.6 },
        };
        _chassisValuesAbove480V = new Dictionary<ChassisKey, double?>
        {
            { new ChassisKey(LineModule.Active, PerformanceLevel.Medium, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "F", "G" })), 6.5 },
            { new ChassisKey(LineModule.Active, PerformanceLevel.Low, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "H", "J" })), 4.6 },
            { new ChassisKey(LineModule.Smart, PerformanceLevel.Medium, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "F", "G" })), 6.9 },
            { new ChassisKey(LineModule.Smart, PerformanceLevel.Low, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "H", "J" })), 4.6 },
        };

        _bookSizeValuesParallelConnected = new Dictionary<BooksizeKey, double?>
        {
            { new BooksizeKey(LineModule.Active, PerformanceLevel.Medium), 8.6 },
        };
        _chassisValuesParallelConnected = new Dictionary<ChassisKey, (double?, double?)>
        {
            { new ChassisKey(LineModule.Active, PerformanceLevel.Medium, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "F", "G" })), (6.6, 1.3) },
            { new ChassisKey(LineModule.Active, PerformanceLevel.Low, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "H", "J" })), (3.7, 0.9) },
            { new ChassisKey(LineModule.Smart, PerformanceLevel.Medium, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "F", "G" })), (6.4, 1.3) },
            { new ChassisKey(LineModule.Smart, PerformanceLevel.Low, new FrameSizeCollection<CollectionOverlapComparer>(new[] { "H", "J" })), (3.6, 0.8) },
        };
    }

    /// <summary>
    /// Example for a chassis Active Medium module, frame size "F", up to 480 V, 3 connections,
    /// assuming the keys match: 6.5 + 6.6 + 1.3 = 14.4.
    /// </summary>
    public double? GetLineModuleParallelUtilization(LineModule type,
                                                    PerformanceLevel performanceLevel,
                                                    TypeOfConstruction construction,
                                                    StandardSupplySystem supplySystem,
                                                    string frameSize,
                                                    int numberOfParallelConnections)
    {
        var singleUtilization = GetLineModuleUtilization(type, performanceLevel, construction, supplySystem, frameSize);
        // With one connection the single value, including null, is returned unchanged.
        if (numberOfParallelConnections == 1)
        {
            return singleUtilization;
        }

        // A missing single value becomes 0 so the sum can still be built from parallel increments
        // alone.
        double? utilization = singleUtilization.GetValueOrDefault();

        // For zero or negative counts the loop does not run, so the result is the single value, or
        // null if that is missing.
        for (var i = 0; i < numberOfParallelConnections - 1; ++i)
        {
            // Because i == 0 is a bool, this call resolves to the bool overload, which returns a
            // per-connection increment rather than a total.
            var value = GetLineModuleParallelUtilization(type,
                              performanceLevel,
                              construction,
                              supplySystem,
                              frameSize,
                              i == 0);
            if (value != null)
            {
                utilization += value;
            }
        }

        // A zero total, as happens when every lookup misses, is reported as null.
        return utilization is 0 ? null : utilization;
    }

    /// <summary>
    ///     See section 3.14 of "Catalog LE20 06/2025 - Edition 3.0" for the values.
    /// </summary>
    /// <param name="isFirstParallel">
    ///     Defines if it is the first parallel or the second and all following parallels for parallel connections.
    ///     Irrelevant for non parallel connections.
    /// </param>
    public double? GetLineModuleParallelUtilization(LineModule type,
                                                    PerformanceLevel performanceLevel,
                                                    TypeOfConstruction construction,
                                                    StandardSupplySystem supplySystem,
                                                    string frameSize,
                                                    bool isFirstParallel)
    {
        // Booksize ignores isFirstParallel, so every added booksize connection adds the same 8.6
        // for Active Medium and nothing for other keys. Combi is not handled here, so it gets no
        // parallel increment.
        if (construction.IsBooksize())
            return _bookSizeValuesParallelConnected.GetValueOrDefault(new BooksizeKey(type, performanceLevel));

        if (construction.IsChassis())
        {
            // On a missing key, GetValueOrDefault returns a tuple whose two parts are both null,
            // so the selected part is null.
            if (isFirstParallel)
                return _chassisValuesParallelConnected.GetValueOrDefault(new ChassisKey(type,
                                                                                        performanceLevel,
                                                                                        new FrameSizeCollection<CollectionOverlapComparer>(new[] { frameSize }))).FirstParwallel;
            return _chassisValuesParallelConnected.GetValueOrDefault(new ChassisKey(type,
                                                                                    performanceLevel,
                                                                                    new FrameSizeCollection<CollectionOverlapComparer>(new[] { frameSize })))
                                                  .SecondAndEachFurtherParallel;
        }

        return null;
    }

    /// <summary>
    ///     See Catalog LE20 section 3.14 for the values.
    /// </summary>
    private double? GetLineModuleUtilization(
        LineModule type,
        PerformanceLevel performanceLevel,
        TypeOfConstruction construction,
        StandardSupplySystem supplySystem,
        string frameSize)
    {
        // Booksize and combi share one table that has no frame size or voltage dimension.
        if (construction.IsBooksize() || construction.IsCombi())
            return _booksizeAndCombiValues.GetValueOrDefault(new BooksizeKey(type, performanceLevel));

        if (construction.IsChassis())
        {
            // The supply system only selects the table; any system not reported as above 480 V
            // uses the table up to 480 V.
            var dictionary = supplySystem.IsAbove_480V()
                ? _chassisValuesAbove480V
                : _chassisValuesUntil480V;
            return dictionary.GetValueOrDefault(new ChassisKey(type, performanceLevel, new FrameSizeCollection<CollectionOverlapComparer>(new[] { frameSize })));
        }

        return null;
    }

    private sealed record BooksizeKey(LineModule Type, PerformanceLevel PerformanceLevel);

    /// <summary>
    /// Record equality compares FrameSizes through its own Equals, which decides whether a lookup
    /// matches a stored key.
    /// </summary>
    private sealed record ChassisKey(LineModule Type, PerformanceLevel PerformanceLevel, FrameSizeCollection<CollectionOverlapComparer> FrameSizes);
}
