/*
 * Collects the outcome of dimensioning a line module: its status and results, adjusted data, power
 * and voltage figures, ambient limits, the DC link module type and cooling method, the effective
 * power cable length, total capacitance against its limit, and the DC link current check for
 * expansion axes. Only status and results can be replaced after construction; everything else is
 * fixed. Equality compares the three doubles with Double.IsEqual from the Significance compare
 * library and every other member through its own equality, and Clone copies most nested objects
 * through their own Clone methods.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.Validation;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainModel.LineModule;

using LineModule = Shared.Common.DomainModel.Commons.Enums.LineModule;

public class LineModuleDimensioningData(
    LineModuleDimensioningStatus dimensioningStatus,
    DimensioningResults? dimensioningResults,
    LineModuleAdjustedData lineModuleAdjustedData,
    LineModulePowerData powerData,
    AmbientConditionLimits ambientConditionLimits,
    LineModuleVoltageData voltages,
    LineModule dcLinkLineModuleType,
    CoolingMethod coolingMethod,
    double effectivePowerCableLength,
    double totalCapacitance,
    double totalCapacitanceLimit,
    CheckDcLinkCurrentExpansionAxisData checkDcLinkCurrentExpansionAxisData)
    : EqualityComparerBase<LineModuleDimensioningData>, ICloneable<LineModuleDimensioningData>
{
    /// <summary>
    /// This and DimensioningResults are settable yet feed Equals and GetHashCode, so replacing
    /// either while the instance sits in a hashed collection changes its hash and makes later
    /// lookups miss it.
    /// </summary>
    public LineModuleDimensioningStatus DimensioningStatus { get; set; } = dimensioningStatus;

    public DimensioningResults? DimensioningResults { get; set; } = dimensioningResults;

    public LineModuleAdjustedData LineModuleAdjustedData { get; } = lineModuleAdjustedData;

    public LineModulePowerData LineModulePowerData { get; } = powerData;

    public AmbientConditionLimits AmbientConditionLimits { get; } = ambientConditionLimits;

    public LineModuleVoltageData Voltages { get; } = voltages;

    public LineModule DcLinkLineModuleType { get; } = dcLinkLineModuleType;

    public CoolingMethod DcLinkCoolingMethod { get; } = coolingMethod;

    public double EffectivePowerCableLength { get; } = effectivePowerCableLength;

    public double TotalCapacitance { get; } = totalCapacitance;

    public double TotalCapacitanceLimit { get; } = totalCapacitanceLimit;

    public CheckDcLinkCurrentExpansionAxisData CheckDcLinkCurrentExpansionAxisData { get; } = checkDcLinkCurrentExpansionAxisData;

    /// <summary>
    /// A null or foreign argument fails the type pattern and yields false. Reference-typed members
    /// go through EqualityComparer.Default, which accepts two nulls and otherwise calls the
    /// member's Equals; enums compare with ==, and the three doubles compare with Double.IsEqual.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is LineModuleDimensioningData other
               && EqualityComparer<LineModuleDimensioningStatus>.Default.Equals(DimensioningStatus, other.DimensioningStatus)
               && EqualityComparer<DimensioningResults?>.Default.Equals(DimensioningResults, other.DimensioningResults)
               && EqualityComparer<LineModuleAdjustedData?>.Default.Equals(LineModuleAdjustedData, other.LineModuleAdjustedData)
               && EqualityComparer<LineModulePowerData?>.Default.Equals(LineModulePowerData, other.LineModulePowerData)
               && EqualityComparer<AmbientConditionLimits>.Default.Equals(AmbientConditionLimits, other.AmbientConditionLimits)
               && EqualityComparer<LineModuleVoltageData?>.Default.Equals(Voltages, other.Voltages)
               && DcLinkLineModuleType == other.DcLinkLineModuleType
               && DcLinkCoolingMethod == other.DcLinkCoolingMethod
               && Double.IsEqual(EffectivePowerCableLength, other.EffectivePowerCableLength)
               && Double.IsEqual(TotalCapacitance, other.TotalCapacitance)
               && Double.IsEqual(TotalCapacitanceLimit, other.TotalCapacitanceLimit)
               && EqualityComparer<CheckDcLinkCurrentExpansionAxisData?>.Default.Equals(CheckDcLinkCurrentExpansionAxisData, other.CheckDcLinkCurrentExpansionAxisData);
    }

    /// <summary>
    /// Adds the same twelve members that Equals compares, in the same order.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();

        hashCode.Add(DimensioningStatus);
        hashCode.Add(DimensioningResults);
        hashCode.Add(LineModuleAdjustedData);
        hashCode.Add(LineModulePowerData);
        hashCode.Add(AmbientConditionLimits);
        hashCode.Add(Voltages);
        hashCode.Add(DcLinkLineModuleType);
        hashCode.Add(DcLinkCoolingMethod);
        hashCode.Add(EffectivePowerCableLength);
        hashCode.Add(TotalCapacitance);
        hashCode.Add(TotalCapacitanceLimit);
        hashCode.Add(CheckDcLinkCurrentExpansionAxisData);

        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Status, results, adjusted, power, ambient and voltage data are cloned, and a null member
    /// stays null in the copy. The DC link current check object is passed as the same reference, so
    /// the original and the clone share it, while enums and doubles are copied by value.
    /// </summary>
    public LineModuleDimensioningData Clone()
    {
        return new LineModuleDimensioningData(
            DimensioningStatus?.Clone(),
            DimensioningResults?.Clone(),
            LineModuleAdjustedData?.Clone(),
            LineModulePowerData?.Clone(),
            AmbientConditionLimits?.Clone(),
            Voltages?.Clone(),
            DcLinkLineModuleType,
            DcLinkCoolingMethod,
            EffectivePowerCableLength,
            TotalCapacitance,
            TotalCapacitanceLimit,
            CheckDcLinkCurrentExpansionAxisData);
    }
}
