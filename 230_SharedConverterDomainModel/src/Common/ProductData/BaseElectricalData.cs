using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainModel.Common.ProductData;

/// <summary>
/// Electrical catalog data shared by converter product types; immutable after construction.
/// </summary>
public abstract class BaseElectricalData : EqualityComparerBase<BaseElectricalData>
{
    /// <summary>
    /// Rated Current in A
    /// </summary>
    public SZDouble RatedCurrent { get; }

    /// <summary>
    /// Max. Current in A
    /// </summary>
    public SZDouble MaxCurrent { get; }

    /// <summary>
    /// Low Overload Current ( if not available "-" is transferred - default)    //SCC2-4958
    /// </summary>
    public SZDouble? LowOverloadCurrent { get; }

    /// <summary>
    ///  High Overload Current ( if not available "-" is transferred - default)   //SCC2-4958
    /// </summary>
    public SZDouble? HighOverloadCurrent { get; }

    /// <summary>
    /// Rated Power based on DC Voltage and Rated Current
    /// </summary>
    public SZDouble RatedPower { get; }

    /// <summary>
    /// Efficiency of the product
    /// </summary>
    public SZDouble? Efficiency { get; }

    /// <summary>
    /// Maximum DC-Link voltage
    /// </summary>
    public SZDouble MaxDCLinkVoltage { get; }

    /// <summary>
    /// Nullable values mean the data is not available, such as an overload current that does not
    /// apply.
    /// </summary>
    protected BaseElectricalData(SZDouble ratedCurrent, SZDouble maxCurrent, SZDouble? lowOverloadCurrent, SZDouble? highOverloadCurrent,
        SZDouble ratedPower, SZDouble? efficiency, SZDouble maxDcLinkVoltage)
    {
        RatedCurrent = ratedCurrent;
        MaxCurrent = maxCurrent;
        LowOverloadCurrent = lowOverloadCurrent;
        HighOverloadCurrent = highOverloadCurrent;
        RatedPower = ratedPower;
        Efficiency = efficiency;
        MaxDCLinkVoltage = maxDcLinkVoltage;
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj is not BaseElectricalData electricalData)
            return false;

        // Each value is compared through Double.IsEqual, including the nullable ones.
        return Double.IsEqual(RatedCurrent, electricalData.RatedCurrent)
               && Double.IsEqual(MaxCurrent, electricalData.MaxCurrent)
               && Double.IsEqual(LowOverloadCurrent, electricalData.LowOverloadCurrent)
               && Double.IsEqual(HighOverloadCurrent, electricalData.HighOverloadCurrent)
               && Double.IsEqual(RatedPower, electricalData.RatedPower)
               && Double.IsEqual(MaxDCLinkVoltage, electricalData.MaxDCLinkVoltage)
               && Double.IsEqual(Efficiency, electricalData.Efficiency);
}

    /// <summary>
    /// Hashes the raw values. Instances that are equal only within the Double.IsEqual tolerance can
    /// produce different hashes.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(RatedCurrent, MaxCurrent, LowOverloadCurrent, HighOverloadCurrent, RatedPower, MaxDCLinkVoltage, Efficiency);
}
