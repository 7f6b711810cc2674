/*
 * Holds the details for one motor module order number. These are base type data, adjusted and
 * current data, pulse frequency, maximum speed, overload results and several flags, plus the
 * availability, ambient limits and frequencies held by ConverterDetailsResult. Values are set once
 * in the constructor and only read afterwards. Clone, Equals and GetHashCode each cover every
 * stored member and pass the shared three to the base class. GetCombiMotorModuleDetailsResult
 * builds on this class.
 */
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.Common;

public class GetMotorModuleDetailsResult : ConverterDetailsResult<GetMotorModuleDetailsResult>, IConverterDetailsResult
{
    public string OrderNumber { get; }
    /// <summary>
    /// Series and SeriesId are read from the base type data on each access and are null when it is
    /// missing.
    /// </summary>
    public string Series => BaseTypeData?.Series;
    public int? SeriesId => BaseTypeData?.SeriesId; 

    public MotorModuleBaseTypeData BaseTypeData { get; }
    public ConverterAdjustedData AdjustedData { get; }
    public ConverterCurrentsData ActualCurrentsData { get; }
    public ConverterPulseFrequencyData ConverterPulseFrequencyData { get; }
    public MaxMotorSpeedData MaxMotorSpeedData { get; }
    public DimensioningResultsOverload DimensioningResultsOverload { get; }
    public bool HasSuccessorProduct { get; }  
    public bool GantrySidesMatch { get; }
    public bool MainSubSidesMatch { get; }

    /// <summary>
    /// Both braking resistor properties are constant false, so they are neither stored, cloned nor
    /// compared.
    /// </summary>
    public bool CustomBrakingResistorSelected => false;

    public bool HasBrakingResistorCatalogData => false;

    /// <summary>
    /// Leaves every value at its default: null references, false flags and null availability.
    /// </summary>
    public GetMotorModuleDetailsResult()
    { }

    public GetMotorModuleDetailsResult(
        string orderNumber,
        MotorModuleBaseTypeData baseTypeData,
        ConverterAdjustedData adjustedData,
        ConverterCurrentsData currentsData,
        AmbientConditionLimits ambientConditionLimits,
        Frequencies frequencies,
        ConverterPulseFrequencyData converterPulseFrequencyData,
        MaxMotorSpeedData maxMotorSpeedData,
        DimensioningResultsOverload dimensioningResultsOverload,
        bool hasSuccessorProduct,
        bool? productAvailableInDatabase,       
        bool gantrySidesMatch,
        bool mainSubSidesMatch
    ) : base(productAvailableInDatabase, ambientConditionLimits, frequencies)
    {
        this.OrderNumber = orderNumber;

        this.BaseTypeData = baseTypeData; 
        this.AdjustedData = adjustedData;
        this.ActualCurrentsData = currentsData; 
        this.ConverterPulseFrequencyData = converterPulseFrequencyData;
        this.MaxMotorSpeedData = maxMotorSpeedData;
        this.DimensioningResultsOverload = dimensioningResultsOverload;
        this.HasSuccessorProduct = hasSuccessorProduct;
        this.GantrySidesMatch = gantrySidesMatch;
        this.MainSubSidesMatch = mainSubSidesMatch;
    }

    public override GetMotorModuleDetailsResult Clone()
    {
        MotorModuleBaseTypeData baseTypeData = null;
        // A null source stays null. Otherwise the clone is cast with as, which gives null for any
        // other type.
        if (this.BaseTypeData is not null) baseTypeData = this.BaseTypeData.Clone() as MotorModuleBaseTypeData;

        // Arguments follow constructor order, with the successor flag before availability. The
        // combi constructor has no successor parameter.
        return new(
        this.OrderNumber,
        baseTypeData,
        this.AdjustedData?.Clone(),
        this.ActualCurrentsData?.Clone(),
        this.AmbientConditionLimits?.Clone(),
        this.Frequencies?.Clone(),
        this.ConverterPulseFrequencyData?.Clone(),
        this.MaxMotorSpeedData?.Clone(),
        this.DimensioningResultsOverload?.Clone(),        
        this.HasSuccessorProduct,
        this.ProductAvailableInDatabase,
        this.GantrySidesMatch,
        this.MainSubSidesMatch);
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not GetMotorModuleDetailsResult result) return false;

        // Ordinal string comparison; two null order numbers count as equal.
        if (!string.Equals(this.OrderNumber, result.OrderNumber)) return false;
        if (!this.BaseTypeData.ObjectsEqual(result.BaseTypeData)) return false;
        if (!this.AdjustedData.ObjectsEqual(result.AdjustedData)) return false;
        if (!this.ActualCurrentsData.ObjectsEqual(result.ActualCurrentsData)) return false;
        if (!this.ConverterPulseFrequencyData.ObjectsEqual(result.ConverterPulseFrequencyData)) return false;
        if (!this.MaxMotorSpeedData.ObjectsEqual(result.MaxMotorSpeedData)) return false;
        if (!this.DimensioningResultsOverload.ObjectsEqual(result.DimensioningResultsOverload)) return false;
        // Flags are compared with object.Equals, which for bool gives the same result as ==.
        if (!object.Equals(this.HasSuccessorProduct, result.HasSuccessorProduct)) return false;
        if (!object.Equals(this.GantrySidesMatch, result.GantrySidesMatch)) return false;
        if (!object.Equals(this.MainSubSidesMatch, result.MainSubSidesMatch)) return false;

        // The shared availability, ambient limits and frequencies are compared last, through the
        // base class.
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();
        // Starts with the base hash of the three shared values, then adds each own member in the
        // order Equals uses.
        hash.Add(base.GetHashCode());
        hash.Add(this.OrderNumber);
        hash.Add(this.BaseTypeData);
        hash.Add(this.AdjustedData);
        hash.Add(this.ActualCurrentsData);
        hash.Add(this.ConverterPulseFrequencyData);
        hash.Add(this.MaxMotorSpeedData);
        hash.Add(this.DimensioningResultsOverload);
        hash.Add(this.HasSuccessorProduct);
        hash.Add(this.GantrySidesMatch);
        hash.Add(this.MainSubSidesMatch);

        return hash.ToHashCode();
    }
}
