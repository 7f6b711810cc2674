using System;

using Siemens.Sizer.Significance;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;


namespace Shared.Converter.DomainModel.Common.ProductData;

/// <summary>
/// Implements derating encapsulating associated curves.
/// </summary>
public class DeratingCurveData : EqualityComparerBase<DeratingCurveData>, ICloneable<DeratingCurveData>
{
    /// <summary>
    /// Ambient conditions factor curve.
    /// This is a 3-dimensional curve in Cartesian coordinates.
    /// </summary>
    public CurveData3D AmbientConditionFactorCurrent { get; }

    /// <summary>
    /// Water conditions factor curve to reduce current.
    /// This is a 2-dimensional curve in Cartesian coordinates.
    /// </summary>
    public CurveData2D WaterCoolingFactorCurrent { get; }

    /// <summary>
    /// Line voltage factor curve to reduce current.
    /// This is a 2-dimensional curve in Cartesian coordinates.
    /// </summary>
    public CurveData2D LineVoltageFactorCurrent { get; }

    /// <summary>
    /// Pulse frequency factor curve to reduce current.
    /// This is a 2-dimensional curve in Cartesian coordinates.
    /// </summary>
    public CurveData2D PulseFrequencyFactorContinuousCurrent { get; }

    /// <summary>
    /// Pulse frequency factor curve to reduce current.
    /// This is a 2-dimensional curve in Cartesian coordinates.
    /// </summary>
    public CurveData2D PulseFrequencyFactorMaxCurrent { get; }

    /// <summary>
    /// Output frequency factor curve to reduce current.
    /// This is a 2-dimensional curve in Cartesian coordinates.
    /// </summary>
    public CurveData2D OutputFrequencyFactorCurrent { get; }

    /// <summary>
    /// Output frequency factor curve to reduce current for 2.5kHz.
    /// This is a 2-dimensional curve in Cartesian coordinates.
    /// </summary>
    public CurveData2D OutputFrequencyFactorCurrent_2_5kHz { get; }

    /// <summary>
    /// Braking chopper curve.
    /// This is a 2-dimensional curve in Cartesian coordinates.
    /// </summary>
    public CurveData2D BrakingChopper { get; }


    /// <summary>
    /// Initializes a new instance of the <see cref="DeratingCurveData"/> class with a given set of curves for deratings.
    /// </summary>
    /// <param name="ambientConditionFactorCurrent">The ambient conditions factor curve.</param>
    /// <param name="waterCoolingFactorCurrent">The water cooling factor curve.</param>
    /// <param name="lineVoltageFactorCurrent">The line voltage factor curve.</param>
    /// <param name="pulseFrequencyFactorContinuousCurrent">The pulse frequency factor curve for continuous current.</param>
    /// <param name="pulseFrequencyFactorMaxCurrent">The pulse frequency factor curve for max current.</param>
    /// <param name="outputFrequencyFactorCurrent">The output frequency factor curve for current.</param>
    /// <param name="outputFrequencyFactorCurrent_2_5kHz">The output frequency factor curve for current for 2.5 kHz.</param>
    /// <param name="brakingChopper">The braking chopper current factor curve.</param>
    public DeratingCurveData(CurveData3D ambientConditionFactorCurrent,
                             CurveData2D waterCoolingFactorCurrent,
                             CurveData2D lineVoltageFactorCurrent,
                             CurveData2D pulseFrequencyFactorContinuousCurrent,
                             CurveData2D pulseFrequencyFactorMaxCurrent,
                             CurveData2D outputFrequencyFactorCurrent,
                             CurveData2D outputFrequencyFactorCurrent_2_5kHz,
                             CurveData2D brakingChopper)
    {
        // The curves are kept as passed. Any of them may be null, and Clone and Equals both allow
        // for that.
        AmbientConditionFactorCurrent = ambientConditionFactorCurrent;
        WaterCoolingFactorCurrent = waterCoolingFactorCurrent;
        LineVoltageFactorCurrent = lineVoltageFactorCurrent;
        PulseFrequencyFactorContinuousCurrent = pulseFrequencyFactorContinuousCurrent;
        PulseFrequencyFactorMaxCurrent = pulseFrequencyFactorMaxCurrent;
        OutputFrequencyFactorCurrent = outputFrequencyFactorCurrent;
        OutputFrequencyFactorCurrent_2_5kHz = outputFrequencyFactorCurrent_2_5kHz;
        BrakingChopper = brakingChopper;
    }

    #region Implement ICloneable<DeratingData>

    /// <summary>
    /// Each curve is cloned on its own, so the copy shares no curve object with this instance. A
    /// null curve stays null in the copy.
    /// </summary>
    public DeratingCurveData Clone()
    {
        return new DeratingCurveData(AmbientConditionFactorCurrent?.Clone(),
                                     WaterCoolingFactorCurrent?.Clone(),
                                     LineVoltageFactorCurrent?.Clone(),
                                     PulseFrequencyFactorContinuousCurrent?.Clone(),
                                     PulseFrequencyFactorMaxCurrent?.Clone(),
                                     OutputFrequencyFactorCurrent?.Clone(),
                                     OutputFrequencyFactorCurrent_2_5kHz?.Clone(),
                                     BrakingChopper?.Clone()
                                    );
    }
    #endregion

    #region Implement EqualityComparerBase<DeratingData>
    /// <summary>
    /// Equality is decided curve by curve through each curve's own Equals. Two null curves count as
    /// equal, and a null curve against a non-null one counts as unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        // Check for null and compare run-time types.
        if (obj == null)
        {
            return false;
        }
        // The same instance is equal to itself without running the eight curve comparisons.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj is not DeratingCurveData)
        {
            return false;
        }
        var other = obj as DeratingCurveData;
        // When this curve is null, the ?? falls back to checking that the other curve is null too,
        // so a null curve never causes a call on a null reference.
        if (!(this.AmbientConditionFactorCurrent?.Equals(other.AmbientConditionFactorCurrent) ?? other.AmbientConditionFactorCurrent == null))
        {
            return false;
        }
        if (!(this.WaterCoolingFactorCurrent?.Equals(other.WaterCoolingFactorCurrent) ?? other.WaterCoolingFactorCurrent == null))
        {
            return false;
        }
        if (!(this.LineVoltageFactorCurrent?.Equals(other.LineVoltageFactorCurrent) ?? other.LineVoltageFactorCurrent == null))
        {
            return false;
        }
        if (!(this.PulseFrequencyFactorContinuousCurrent?.Equals(other.PulseFrequencyFactorContinuousCurrent) ?? other.PulseFrequencyFactorContinuousCurrent == null))
        {
            return false;
        }
        if (!(this.PulseFrequencyFactorMaxCurrent?.Equals(other.PulseFrequencyFactorMaxCurrent) ?? other.PulseFrequencyFactorMaxCurrent == null))
        {
            return false;
        }
        if (!(this.OutputFrequencyFactorCurrent?.Equals(other.OutputFrequencyFactorCurrent) ?? other.OutputFrequencyFactorCurrent == null))
        {
            return false;
        }
        if (!(this.OutputFrequencyFactorCurrent_2_5kHz?.Equals(other.OutputFrequencyFactorCurrent_2_5kHz) ?? other.OutputFrequencyFactorCurrent_2_5kHz == null))
        {
            return false;
        }
        if (!(this.BrakingChopper?.Equals(other.BrakingChopper) ?? other.BrakingChopper == null))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// HashCode.Combine takes at most eight values, which matches the eight curves exactly. A ninth
    /// curve would need the HashCode builder used in the other classes.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(this.AmbientConditionFactorCurrent,
                                this.WaterCoolingFactorCurrent,
                                this.LineVoltageFactorCurrent,
                                this.PulseFrequencyFactorContinuousCurrent,
                                this.PulseFrequencyFactorMaxCurrent,
                                this.OutputFrequencyFactorCurrent,
                                this.OutputFrequencyFactorCurrent_2_5kHz,
                                this.BrakingChopper
                               );
    }
    #endregion
}
