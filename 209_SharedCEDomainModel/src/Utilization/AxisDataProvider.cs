/*
 * Looks up a pair of utilization figures for a drive axis from fixed tables chosen by construction
 * type, then keyed by control mode and performance level. GetAxisUtilization routes combi
 * constructions and booksize expansions to one table, other booksize and blocksize constructions
 * to a second, and chassis to one of two tables picked by the supply system's IsAbove_480V check
 * and matched on frame size. Combinations with no entry yield the default value, and unsupported
 * constructions yield null. The tables are built afresh per instance and never change, so cloning,
 * equality and hashing rest on UtilizationFactor alone.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.CE.DomainModel.Utilization;

public sealed class AxisDataProvider : ICloneable<AxisDataProvider>, IEquatable<AxisDataProvider>
{
    public static int WeightedSumOfAxesLimit => 12;

    public static int WeightedSumOfAxesInCaseOfParallelLineModuleLimit => 10;

    public static double WeightedSumOfAxesLimitExceededUtilization => 40.0;

    /// <summary>
    /// The lookups here do not read this value; it is the only state carried by Clone and compared
    /// by Equals and GetHashCode.
    /// </summary>
    public double UtilizationFactor { get; }

    public AxisDataProvider(double utilizationFactor)
    {
        // Not every mode has every level: Vector has only Medium and Xlow, so a request for Vector
        // with High finds no entry and gets the default value.
        _booksizeValues = new Dictionary<Key, OrdinalData>
        {
            { new Key(ControlMode.V_f, PerformanceLevel.High), new OrdinalData(24.4, 15.2) },
            { new Key(ControlMode.V_f, PerformanceLevel.Medium), new OrdinalData(14.0, 8.6) },
            { new Key(ControlMode.V_f, PerformanceLevel.Xlow), new OrdinalData(8.7, 5.3) },
            { new Key(ControlMode.Vector, PerformanceLevel.Medium), new OrdinalData(27.4, 14.9) },
            { new Key(ControlMode.Vector, PerformanceLevel.Xlow), new OrdinalData(14.9, 6.7) },
            { new Key(ControlMode.Vector_FW64, PerformanceLevel.Medium), new OrdinalData(27.4, 14.9) },
            { new Key(ControlMode.Vector_FW64, PerformanceLevel.Xlow), new OrdinalData(14.9, 6.7) },
            { new Key(ControlMode.Servo, PerformanceLevel.Medium), new OrdinalData(18.9, 8.4) },
            { new Key(ControlMode.Servo, PerformanceLevel.Xlow), new OrdinalData(12.0, 5.0) },
            { new Key(ControlMode.Servo, PerformanceLevel.Xxlow), new OrdinalData(8.4, 4.0) }
        };

        // Frame size narrows the match here: Vector with Medium lists only F and G, so frame size
        // H gets the default value, while Vector with Xlow covers F to J.
        _chassisValuesUntil480V = new Dictionary<ChassisKey, OrdinalData>
        {
            { new ChassisKey(ControlMode.V_f, PerformanceLevel.Medium, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(14.0, 8.6) },
            { new ChassisKey(ControlMode.V_f, PerformanceLevel.Xlow, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(8.7, 5.3) },
            { new ChassisKey(ControlMode.Vector, PerformanceLevel.Medium, new FrameSizeCollection("F", "G")), new OrdinalData(27.4, 14.9) },
            { new ChassisKey(ControlMode.Vector, PerformanceLevel.Xlow, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(14.9, 6.7) },
            { new ChassisKey(ControlMode.Vector_FW64, PerformanceLevel.Medium, new FrameSizeCollection("F", "G")), new OrdinalData(27.4, 14.9) },
            { new ChassisKey(ControlMode.Vector_FW64, PerformanceLevel.Xlow, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(14.9, 6.7) },
            { new ChassisKey(ControlMode.Servo, PerformanceLevel.Medium, new FrameSizeCollection("F", "G")), new OrdinalData(18.9, 8.4) },
            { new ChassisKey(ControlMode.Servo, PerformanceLevel.Xlow, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(12.0, 5.0) },
            { new ChassisKey(ControlMode.Servo, PerformanceLevel.Xxlow, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(8.4, 4.0) }
        };

        // This table has Low entries for Vector, Vector_FW64 and Servo but no Medium entries, so a
        // Medium request on a supply that passes IsAbove_480V finds nothing.
        _chassisValuesAbove480V = new Dictionary<ChassisKey, OrdinalData>
        {
            { new ChassisKey(ControlMode.V_f, PerformanceLevel.Xlow, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(8.7, 5.3) },
            { new ChassisKey(ControlMode.Vector, PerformanceLevel.Low, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(14.9, 6.7) },
            { new ChassisKey(ControlMode.Vector, PerformanceLevel.Xlow, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(14.9, 6.7) },
            { new ChassisKey(ControlMode.Vector_FW64, PerformanceLevel.Low, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(14.9, 6.7) },
            { new ChassisKey(ControlMode.Vector_FW64, PerformanceLevel.Xlow, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(14.9, 6.7) },
            { new ChassisKey(ControlMode.Servo, PerformanceLevel.Low, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(12.0, 5.0) },
            { new ChassisKey(ControlMode.Servo, PerformanceLevel.Xlow, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(12.0, 5.0) },
            { new ChassisKey(ControlMode.Servo, PerformanceLevel.Xxlow, new FrameSizeCollection("F", "G", "H", "J")), new OrdinalData(8.4, 4.0) }
        };

        // Holds only Medium entries, so combi units and booksize expansions get the default value
        // for any other performance level.
        _combiValues = new Dictionary<Key, OrdinalData>
        {
            { new Key(ControlMode.V_f, PerformanceLevel.Medium), new OrdinalData(14.0, 8.6) },
            { new Key(ControlMode.Vector, PerformanceLevel.Medium), new OrdinalData(27.4, 14.9) },
            { new Key(ControlMode.Vector_FW64, PerformanceLevel.Medium), new OrdinalData(27.4, 14.9) },
            { new Key(ControlMode.Servo, PerformanceLevel.Medium), new OrdinalData(18.9, 8.4) }
        };

        UtilizationFactor = utilizationFactor;
    }

    /// <summary>
    /// These four tables are filled only in the constructor and are shared by no other instance.
    /// </summary>
    private readonly Dictionary<Key, OrdinalData> _booksizeValues;
    private readonly Dictionary<ChassisKey, OrdinalData> _chassisValuesUntil480V;
    private readonly Dictionary<ChassisKey, OrdinalData> _chassisValuesAbove480V;
    private readonly Dictionary<Key, OrdinalData> _combiValues;

    /// <summary>
    /// The combi check must come first: a booksize expansion goes to the combi table even though
    /// the booksize table would match. For example, Booksize with Servo, Xlow and isExpansion true
    /// finds no combi entry and gets the default value. The supplySystem and frameSize arguments
    /// matter only for chassis, and isExpansion matters only for booksize.
    /// </summary>
    public OrdinalData? GetAxisUtilization(ControlMode controlMode, PerformanceLevel performanceLevel, TypeOfConstruction construction,
        StandardSupplySystem supplySystem, string frameSize, bool isExpansion)
    {
        if (construction.IsCombi() || (construction.IsBooksize() && isExpansion))
        {
            return _combiValues.GetValueOrDefault(new Key(controlMode, performanceLevel));
        }

        if (construction.IsBooksize() || construction.IsBlocksize())
            return _booksizeValues.GetValueOrDefault(new Key(controlMode, performanceLevel));
        if (construction.IsChassis())
        {
            return GetUtilizationValue(supplySystem.IsAbove_480V() ? _chassisValuesAbove480V : _chassisValuesUntil480V, controlMode, performanceLevel, frameSize);
        }

        return null;
    }

    /// <summary>
    /// A linear scan is used because a frame size is only one member of each key's collection, so a
    /// direct dictionary lookup cannot match it. The result is the value of the first entry whose
    /// mode and level are equal and whose FrameSizes contains frameSize, or the default value when
    /// none match.
    /// </summary>
    private static OrdinalData? GetUtilizationValue(Dictionary<ChassisKey, OrdinalData> source, ControlMode controlMode, PerformanceLevel performanceLevel, string frameSize)
    {
        return source
            .Where(x => x.Key.ControlMode == controlMode && x.Key.PerformanceLevel == performanceLevel && x.Key.FrameSizes.Contains(frameSize))
            .Select(x => x.Value)
            .FirstOrDefault();
    }

    /// <summary>
    /// The constructor rebuilds all four tables, so only the factor has to be passed across.
    /// </summary>
    public AxisDataProvider Clone() => new(UtilizationFactor);

    public override bool Equals(object? obj) => Equals(obj as AxisDataProvider);

    public bool Equals(AxisDataProvider? other)
    {
        if (ReferenceEquals(this, other))
            return true;
        if (other == null)
            return false;
        // The factors are compared through Compare.Double.IsEqual, not with ==.
        return Compare.Double.IsEqual(UtilizationFactor, other.UtilizationFactor);
    }

    public override int GetHashCode() => HashCode.Combine(UtilizationFactor);

    /// <summary>
    /// Record value equality lets a freshly built Key find an equal entry in the dictionary.
    /// </summary>
    private sealed record Key(ControlMode ControlMode, PerformanceLevel PerformanceLevel);

    /// <summary>
    /// Lookups by ChassisKey go through the scan in GetUtilizationValue, not through hashing.
    /// </summary>
    private sealed record ChassisKey(ControlMode ControlMode, PerformanceLevel PerformanceLevel, FrameSizeCollection FrameSizes);
}
