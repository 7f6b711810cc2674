using System;

using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Double = Siemens.Sizer.Significance.Compare.Double;



namespace Shared.Converter.DomainModel.Common.ProductData;

/// <summary>
/// Derating factors for dedicated operation overload design
/// </summary>
public class DeratingOverloadFactors : EqualityComparerBase<DeratingOverloadFactors>, ICloneable<DeratingOverloadFactors>
{
    /// <summary>
    /// Gets the factor for Temperature deviations.
    /// </summary>
    /// <remarks>Value is 1 if no respective curve is available, Factor of 2 is interpreted as current doubled.</remarks>
    /// <returns>current temperature factor.</returns>
    public double Factor4Temperature { get; }

    /// <summary>
    /// Gets the factor for DC Link Voltage deviations.
    /// </summary>
    /// <remarks>Value is 1 if no respective curve is available, Factor of 2 is interpreted as current doubled.</remarks>
    /// <returns>current DC Link Voltage factor.</returns>
    public double Factor4DcLinkVoltage { get; }

    /// <summary>
    /// Gets the factor for Pulse Frequency deviations.
    /// </summary>
    /// <remarks>Value is 1 if no respective curve is available, Factor of 2 is interpreted as current doubled.</remarks>
    /// <returns>current pulse frequency factor.</returns>
    public double Factor4PulseFrequency { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DeratingOverloadFactors"/> class.
    /// </summary>
    public DeratingOverloadFactors()
    {
        // Each factor defaults to 1, which leaves the current unchanged, in line with the remark
        // that 1 means no curve is available. A factor of 2 applied to 10 A gives 20 A.
        this.Factor4Temperature = 1;
        this.Factor4DcLinkVoltage = 1;
        this.Factor4PulseFrequency = 1;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DeratingOverloadFactors"/> class intialized with factors.
    /// </summary>
    /// <param name="factor4Temperature">current temperature factor.</param>
    /// <param name="factor4DcLinkVoltage">current dc link voltage factor.</param>
    /// <param name="factor4PulseFrequency">current pulse frequency factor.</param>
    public DeratingOverloadFactors(double factor4Temperature, double factor4DcLinkVoltage, double factor4PulseFrequency)
    {
        // The factors are stored as given, with no range check.
        this.Factor4Temperature = factor4Temperature;
        this.Factor4DcLinkVoltage = factor4DcLinkVoltage;
        this.Factor4PulseFrequency = factor4PulseFrequency;
    }


    #region Implements ICloneable<DeratingOverloadFactors>

    /// <summary>
    /// Copies this instance.
    /// </summary>
    /// <returns>A copy of this instance.</returns>
    public DeratingOverloadFactors Clone()
    {
        // The three factors are values, so the copy is independent and equals the original.
        return new DeratingOverloadFactors(
                                            this.Factor4Temperature,
                                            this.Factor4DcLinkVoltage,
                                            this.Factor4PulseFrequency);
    }

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">object to compare with.</param>
    /// <returns><c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        // Check for null and compare run-time types.
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj is not DeratingOverloadFactors)
        {
            return false;
        }
        var other = obj as DeratingOverloadFactors;
        // Factors are compared within the tolerance of Double.IsEqual. Null and objects of other
        // types are never equal.
        if (!Double.IsEqual(this.Factor4Temperature, other.Factor4Temperature))
        {
            return false;
        }
        if (!Double.IsEqual(this.Factor4DcLinkVoltage, other.Factor4DcLinkVoltage))
        {
            return false;
        }
        return Double.IsEqual(this.Factor4PulseFrequency, other.Factor4PulseFrequency);
    }

    /// <summary>
    /// Gets the combined hash code for this instance of the class
    /// </summary>
    /// <returns>combined hash code of all properties
    /// </returns>
    public override int GetHashCode()
    {
        // Adds the same three factors that Equals compares.
        var hashCode = new HashCode();
        hashCode.Add(this.Factor4Temperature);
        hashCode.Add(this.Factor4DcLinkVoltage);
        hashCode.Add(this.Factor4PulseFrequency);
        return hashCode.ToHashCode();
    }
    #endregion
}
