/*
 * Extends the motor module details result with three combi-specific dimensioning statuses: rated
 * current, type of construction, and motor-converter combination. The constructor forwards the
 * shared data to the base and always passes false for the successor flag, so combi results never
 * report a successor product. Clone, Equals and GetHashCode each cover the three statuses and
 * leave the rest to the base class. AxisValidationResult reads these statuses for each axis.
 */
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.Common;

public class GetCombiMotorModuleDetailsResult : GetMotorModuleDetailsResult, ICloneable<GetCombiMotorModuleDetailsResult>
{
    public DimensioningStatusRatedCurrentForCombi DimensioningStatusRatedCurrentForCombi { get; }
    public DimensioningStatusTypeOfConstruction DimensioningStatusTypeOfConstruction { get; }
    public DimensioningStatusMotorConverterCombination DimensioningStatusMotorConverterCombination { get; }

    public GetCombiMotorModuleDetailsResult(
        string orderNumber,
        MotorModuleBaseTypeData baseTypeData,
        ConverterAdjustedData adjustedData,
        ConverterCurrentsData currentsData,
        AmbientConditionLimits ambientConditionLimits,
        Frequencies frequencies,
        ConverterPulseFrequencyData converterPulseFrequencyData,
        MaxMotorSpeedData maxMotorSpeedData,
        DimensioningResultsOverload overloadResults,
        bool? productAvailableInDatabase,
        bool gantrySidesMatch,
        bool mainSubSidesMatch,
        DimensioningStatusRatedCurrentForCombi dimensioningStatusRatedCurrentForCombi,
        DimensioningStatusTypeOfConstruction dimensioningStatusTypeOfConstruction,
        DimensioningStatusMotorConverterCombination dimensioningStatusMotorConverterCombination
    ) : base(
        orderNumber,
        baseTypeData,
        adjustedData,
        currentsData,
        ambientConditionLimits,
        frequencies,
        converterPulseFrequencyData,
        maxMotorSpeedData,
        overloadResults,
        false,
        productAvailableInDatabase,
        gantrySidesMatch,
        mainSubSidesMatch)
    {
        this.DimensioningStatusRatedCurrentForCombi = dimensioningStatusRatedCurrentForCombi;
        this.DimensioningStatusTypeOfConstruction = dimensioningStatusTypeOfConstruction;
        this.DimensioningStatusMotorConverterCombination = dimensioningStatusMotorConverterCombination;
    }

    /// <summary>
    /// Passes no successor flag, because the constructor fixes it to false. Each reference is
    /// cloned, or stays null when null. The base type data clone becomes null if it is not a
    /// MotorModuleBaseTypeData.
    /// </summary>
    public override GetCombiMotorModuleDetailsResult Clone() => new(
        this.OrderNumber,
        this.BaseTypeData?.Clone() as MotorModuleBaseTypeData,
        this.AdjustedData?.Clone(),
        this.ActualCurrentsData?.Clone(),
        this.AmbientConditionLimits?.Clone(),
        this.Frequencies?.Clone(),
        this.ConverterPulseFrequencyData?.Clone(),
        this.MaxMotorSpeedData?.Clone(),
        this.DimensioningResultsOverload?.Clone(),
        this.ProductAvailableInDatabase,
        this.GantrySidesMatch,
        this.MainSubSidesMatch,
        this.DimensioningStatusRatedCurrentForCombi?.Clone(),
        this.DimensioningStatusTypeOfConstruction?.Clone(),
        this.DimensioningStatusMotorConverterCombination?.Clone()
    );

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Only another combi result can be equal here; a plain motor module result fails this
        // test.
        if (obj is not GetCombiMotorModuleDetailsResult result) return false;

        // The combi statuses are checked first, so a difference there skips the base comparison
        // entirely.
        if (!this.DimensioningStatusRatedCurrentForCombi.ObjectsEqual(result.DimensioningStatusRatedCurrentForCombi)) return false;
        if (!this.DimensioningStatusTypeOfConstruction.ObjectsEqual(result.DimensioningStatusTypeOfConstruction)) return false;
        if (!this.DimensioningStatusMotorConverterCombination.ObjectsEqual(result.DimensioningStatusMotorConverterCombination)) return false;

        // Checks the remaining fields through the base overrides, ending with availability,
        // ambient limits and frequencies.
        return base.Equals(obj);
    }

    /// <summary>
    /// Combines the base hash with the three statuses, matching the members Equals compares.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(
        base.GetHashCode(),
        this.DimensioningStatusRatedCurrentForCombi,
        this.DimensioningStatusTypeOfConstruction,
        this.DimensioningStatusMotorConverterCombination
    );
}
