using System;

using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

using Shared.Common.DomainModel;

using Double = Siemens.Sizer.Significance.Compare.Double;



namespace Shared.Converter.DomainModel.Common.ProductData;

/// <summary>
/// Specific environmental constraints baseing on inputs.
/// Can be used to exclude unsuitable devices base on the environmental constraints. 
/// </summary>
public class EnvironmentalConstraints : ICloneable<EnvironmentalConstraints>
{
    /// <summary>
    /// A bound on the maximum altitude at which the converter will need to operate.
    /// </summary>
    public SZDouble MaxAltitude { get; }

    /// <summary>
    /// A bound on the maximum ambient temperature at which the converter will need to operate.
    /// </summary>
    public SZDouble MaxAmbientTemperature { get; }

    /// <summary>
    /// A bound on the minimum coolant temperature at which the converter will need to operate.
    /// </summary>
    public SZDouble? MinCoolantTemperature { get; }

    /// <summary>
    /// A bound on the maximum coolant temperature at which the converter will need to operate.
    /// </summary>
    public SZDouble? MaxCoolantTemperature { get; }

    /// <summary>
    /// A bound on the minimum line voltage at which the converter will need to operate.
    /// </summary>
    public SZDouble MinLineVoltage { get; }

    /// <summary>
    /// A bound on the maximum line voltage at which the converter will need to operate.
    /// </summary>
    public SZDouble MaxLineVoltage { get; }

    /// <summary>
    /// Number of mains phases 
    /// </summary>
    public int MainsPhases { get; }

    /// <summary>
    /// Thermal Time Constant 
    /// </summary>
    public SZDouble ThermalTimeConstant { get; }


    /// <summary>
    /// Initializes a new instance of the <see cref="EnvironmentalConstraints"/> class.
    /// </summary>
    /// <param name="maxAltitude">A bound on the maximum altitude at which the converter will need to operate.</param>
    /// <param name="maxAmbientTemperature">A bound on the maximum ambient temperature at which the converter will need to operate.</param>
    /// <param name="minCoolantTemperature">A bound on the minimum coolant temperature at which the converter will need to operate.</param>
    /// <param name="maxCoolantTemperature">A bound on the maximum coolant temperature at which the converter will need to operate.</param>
    /// <param name="minLineVoltage">A bound on the minimum line voltage at which the converter will need to operate.</param>
    /// <param name="maxLineVoltage">A bound on the maximum line voltage at which the converter will need to operate.</param>
    /// <param name="mainsPhases">The Number of mains phases.</param>
    /// <param name="thermalTimeConstant">The thermal Time Constant.</param>
    public EnvironmentalConstraints(SZDouble maxAltitude,
                                    SZDouble maxAmbientTemperature,
                                    SZDouble? minCoolantTemperature,
                                    SZDouble? maxCoolantTemperature,
                                    SZDouble minLineVoltage,
                                    SZDouble maxLineVoltage,
                                    int mainsPhases,
                                    SZDouble thermalTimeConstant)
    {
        // All bounds are stored as given. Nothing checks that a minimum lies below its maximum.
        MaxAltitude = maxAltitude;
        MaxAmbientTemperature = maxAmbientTemperature;
        MinCoolantTemperature = minCoolantTemperature;
        MaxCoolantTemperature = maxCoolantTemperature;
        MinLineVoltage = minLineVoltage;
        MaxLineVoltage = maxLineVoltage;
        MainsPhases = mainsPhases;
        ThermalTimeConstant = thermalTimeConstant;
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="EnvironmentalConstraints"/> class.
    /// </summary>
    /// <param name="maxAltitude">A bound on the maximum altitude at which the converter will need to operate.</param>
    /// <param name="maxAmbientTemperature">A bound on the maximum ambient temperature at which the converter will need to operate.</param>
    public EnvironmentalConstraints(SZDouble maxAltitude, SZDouble maxAmbientTemperature)
    {
        // Only altitude and ambient temperature are set here. The coolant bounds stay null, the
        // line voltages and thermal time constant keep their type's default, and MainsPhases stays
        // 0.
        MaxAltitude = maxAltitude;
        MaxAmbientTemperature = maxAmbientTemperature;
    }


    /// <summary>
    /// The type test runs first, so null and objects of other types are unequal before the
    /// reference check is reached.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is not EnvironmentalConstraints other)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Every SZDouble bound is compared within tolerance, and the nullable coolant bounds use
        // the nullable overload. MainsPhases must match exactly.
        return Double.IsEqual(this.MaxAltitude, other.MaxAltitude)
               && Double.IsEqual(this.MaxAmbientTemperature, other.MaxAmbientTemperature)
               && Double.IsEqual(this.MinCoolantTemperature, other.MinCoolantTemperature)
               && Double.IsEqual(this.MaxCoolantTemperature, other.MaxCoolantTemperature)
               && Double.IsEqual(this.MinLineVoltage, other.MinLineVoltage)
               && Double.IsEqual(this.MaxLineVoltage, other.MaxLineVoltage)
               && this.MainsPhases.Equals(other.MainsPhases)
               && Double.IsEqual(this.ThermalTimeConstant, other.ThermalTimeConstant);
    }

    #region ICloneable

    /// <summary>
    /// Copies this instance.
    /// </summary> 
    /// <remarks>Pay attention to implement all attributes in derived classes!</remarks>
    public EnvironmentalConstraints Clone()
    {
        // The copy always goes through the full constructor. An instance built with the
        // two-argument constructor therefore passes its default values along and still equals its
        // copy.
        return new EnvironmentalConstraints(
                                            this.MaxAltitude,
                                            this.MaxAmbientTemperature,
                                            this.MinCoolantTemperature,
                                            this.MaxCoolantTemperature,
                                            this.MinLineVoltage,
                                            this.MaxLineVoltage,
                                            this.MainsPhases,
                                            this.ThermalTimeConstant);
    }
    #endregion

    /// <summary>
    /// Gets the hash code.
    /// </summary>
    /// <returns>Hash code</returns>
    public override int GetHashCode()
    {
        // Covers all eight properties, which is the most HashCode.Combine accepts.
        return HashCode.Combine(this.MaxAltitude, MaxAmbientTemperature, this.MinCoolantTemperature, this.MaxCoolantTemperature, this.MinLineVoltage, this.MaxLineVoltage, this.MainsPhases, this.ThermalTimeConstant);
    }
}
