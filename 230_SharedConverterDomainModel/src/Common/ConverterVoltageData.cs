/*
 * Holds converter supply voltage data: a supply system, a divergent supply voltage and two
 * voltages with STF, with value equality, a copy constructor and cloning. All four properties are
 * get-only and set once in a constructor, so Clone and the copy constructor both give a separate
 * instance with equal values.
 */
using Newtonsoft.Json;

using Siemens.Sizer.Significance;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainModel.Common;

public class ConverterVoltageData : EqualityComparerBase<ConverterVoltageData>, ICloneable<ConverterVoltageData>
{
    public StandardSupplySystem StandardSupplySystem { get; }
    public SZDouble PermanentlyDivergentSupplyVoltage { get; }
    public double LineVoltageWithSTF { get; }
    public double? DcLinkVoltageWithSTF { get; }

    /// <summary>
    /// Leaves LineVoltageWithSTF at its default 0 and DcLinkVoltageWithSTF null.
    /// </summary>
    [JsonConstructor]
    public ConverterVoltageData(StandardSupplySystem standardSupplySystem, SZDouble permanentlyDivergentSupplyVoltage)
    {
        PermanentlyDivergentSupplyVoltage = permanentlyDivergentSupplyVoltage;
        StandardSupplySystem = standardSupplySystem;
    }

    [JsonConstructor]
    public ConverterVoltageData(StandardSupplySystem standardSupplySystem, SZDouble permanentlyDivergentSupplyVoltage,
        double lineVoltageWithSTF, double? dcLinkVoltageWithSTF)
    {
        PermanentlyDivergentSupplyVoltage = permanentlyDivergentSupplyVoltage;
        StandardSupplySystem = standardSupplySystem;
        LineVoltageWithSTF = lineVoltageWithSTF;
        DcLinkVoltageWithSTF = dcLinkVoltageWithSTF;
    }

    /// <summary>
    /// Copies each of the four properties from the given instance; a null argument throws
    /// NullReferenceException on the first read.
    /// </summary>
    public ConverterVoltageData(ConverterVoltageData voltageData)
    {
        StandardSupplySystem = voltageData.StandardSupplySystem;
        PermanentlyDivergentSupplyVoltage = voltageData.PermanentlyDivergentSupplyVoltage;
        LineVoltageWithSTF = voltageData.LineVoltageWithSTF;
        DcLinkVoltageWithSTF = voltageData.DcLinkVoltageWithSTF;
    }

    public ConverterVoltageData Clone() => new(StandardSupplySystem, PermanentlyDivergentSupplyVoltage,
        LineVoltageWithSTF, DcLinkVoltageWithSTF);


    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The divergent and DC-link voltages go through Compare.Double.IsEqual; the line voltage
        // counts as equal when both sides are NaN, a pair tested before the helper is reached, and
        // otherwise through the same helper.
        return obj is ConverterVoltageData vfData &&
               Compare.Double.IsEqual(PermanentlyDivergentSupplyVoltage, vfData.PermanentlyDivergentSupplyVoltage) &&
               StandardSupplySystem == vfData.StandardSupplySystem &&
               (Double.IsNaN(LineVoltageWithSTF) && Double.IsNaN(vfData.LineVoltageWithSTF) ||
                Compare.Double.IsEqual(LineVoltageWithSTF, vfData.LineVoltageWithSTF)) &&
               Compare.Double.IsEqual(DcLinkVoltageWithSTF, vfData.DcLinkVoltageWithSTF);
    }

    /// <summary>
    /// Hashes the raw Value of the divergent supply voltage together with the other three
    /// properties.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(StandardSupplySystem, PermanentlyDivergentSupplyVoltage.Value,
        LineVoltageWithSTF, DcLinkVoltageWithSTF);
}
