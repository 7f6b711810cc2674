/*
 * Holds the rating data of one power stack. The overload, current and limit values are public,
 * while the derating parameters stay private and come out only as point lists built into
 * CurveData2D objects each time a property is read. The several SZDouble aliases only give the
 * constructor parameters readable names; they are all the same type. The constructor stores its 23
 * arguments, Clone feeds them back in the same order, and Equals and GetHashCode each walk the
 * same full set of fields, so all four must change together.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using WarningLimit = Siemens.Sizer.Significance.SZDouble;
using ErrorLimit = Siemens.Sizer.Significance.SZDouble;
using ReferenceCurrent = Siemens.Sizer.Significance.SZDouble;
using TimeConstant = Siemens.Sizer.Significance.SZDouble;
using ReserveFactor = Siemens.Sizer.Significance.SZDouble;
using OverloadFactor = Siemens.Sizer.Significance.SZDouble;

namespace Shared.Converter.DomainModel.Common.ProductData;

/// <summary>
/// Value equality comes from the Equals and GetHashCode overrides below, not from reference
/// identity.
/// </summary>
public class PowerStackData : EqualityComparerBase<PowerStackData>, ICloneable<PowerStackData>
{
    /// <summary>
    /// Arguments are positional and most are plain doubles, so swapping two of them still compiles;
    /// Clone relies on this exact order, with F1, F2 and F3 each given as a relative frequency
    /// followed by its derating factor.
    /// </summary>
    public PowerStackData(
        ReferenceCurrent referenceCurrent,
        TimeConstant timeConstant,
        ReserveFactor reserveFactor,
        OverloadFactor overloadFactor,
        WarningLimit warningLimit,
        ErrorLimit errorLimit,
        double deratingFactorVdcLink,
        double maxVdcLinkWithoutDerating,
        double maxVdcLinkWithDerating,
        double deratingFactorAmbientTemp,
        double maxAmbientTempWithoutDerating,
        double maxAmbientTempWithDerating,
        double? deratingFactorOutputFrequency,
        double? maxOutputFreqWithDerating,
        double nominalPulseFrequency,
        double relativeNominalPulseFreqForFactorF1,
        double pulseFreqDeratingFactorF1,
        double relativeNominalPulseFreqForFactorF2,
        double pulseFreqDeratingFactorF2,
        double relativeNominalPulseFreqForFactorF3,
        double pulseFreqDeratingFactorF3,
        SZDouble? timeConstantPower,
        double? powerAvg)
    {
        ReferenceCurrent = referenceCurrent;
        TimeConstant = timeConstant;
        ReserveFactor = reserveFactor;
        OverloadFactor = overloadFactor;
        WarningLimit = warningLimit;
        ErrorLimit = errorLimit;
        DeratingFactorVDCLink = deratingFactorVdcLink;
        MaxVDCLinkWithoutDerating = maxVdcLinkWithoutDerating;
        MaxVDCLinkWithDerating = maxVdcLinkWithDerating;
        DeratingFactorAmbientTemp = deratingFactorAmbientTemp;
        MaxAmbientTempWithoutDerating = maxAmbientTempWithoutDerating;
        MaxAmbientTempWithDerating = maxAmbientTempWithDerating;
        DeratingFactorOutputFrequency = deratingFactorOutputFrequency;
        MaxOutputFreqWithDerating = maxOutputFreqWithDerating;
        NominalPulseFrequency = nominalPulseFrequency;
        RelativeNominalPulseFreqForFactorF1 = relativeNominalPulseFreqForFactorF1;
        PulseFreqDeratingFactorF1 = pulseFreqDeratingFactorF1;
        RelativeNominalPulseFreqForFactorF2 = relativeNominalPulseFreqForFactorF2;
        PulseFreqDeratingFactorF2 = pulseFreqDeratingFactorF2;
        RelativeNominalPulseFreqForFactorF3 = relativeNominalPulseFreqForFactorF3;
        PulseFreqDeratingFactorF3 = pulseFreqDeratingFactorF3;
        TimeConstantPower = timeConstantPower;
        PowerAvg = powerAvg;
    }

    public ReferenceCurrent ReferenceCurrent { get; }
    public TimeConstant TimeConstant { get; }

    public ReserveFactor ReserveFactor { get; }
    public OverloadFactor OverloadFactor { get; }
    public WarningLimit WarningLimit { get; }
    public ErrorLimit ErrorLimit { get; }

    /// <summary>
    /// These derating parameters are private: outside code sees them only through the derating
    /// curves, while Equals can still read them on the other instance because private access is per
    /// class.
    /// </summary>
    private double DeratingFactorVDCLink { get; }
    private double MaxVDCLinkWithoutDerating { get; }
    private double MaxVDCLinkWithDerating { get; }
    private double DeratingFactorAmbientTemp { get; }
    private double MaxAmbientTempWithoutDerating { get; }
    private double MaxAmbientTempWithDerating { get; }
    /// <summary>
    /// The output-frequency pair is optional; if either is null, DeratingOutputFrequency returns
    /// null instead of a curve.
    /// </summary>
    private double? DeratingFactorOutputFrequency { get; }
    private double? MaxOutputFreqWithDerating { get; }
    private double NominalPulseFrequency { get; }
    private double RelativeNominalPulseFreqForFactorF1 { get; }
    private double PulseFreqDeratingFactorF1 { get; }
    private double RelativeNominalPulseFreqForFactorF2 { get; }
    private double PulseFreqDeratingFactorF2 { get; }
    private double RelativeNominalPulseFreqForFactorF3 { get; }
    private double PulseFreqDeratingFactorF3 { get; }
    /// <summary>
    /// Also optional; both must be set for HasValidData4PtCalculation to return true.
    /// </summary>
    public SZDouble? TimeConstantPower { get; }
    public double? PowerAvg { get; }

    /// <summary>
    /// The Pt overload calculation needs the power time constant and the average power.
    /// </summary>
    public bool HasValidData4PtCalculation() => TimeConstantPower.HasValue && PowerAvg.HasValue;

    /// <summary>
    /// Three points: factor 1 from 0 up to MaxVDCLinkWithoutDerating, then DeratingFactorVDCLink at
    /// MaxVDCLinkWithDerating; with 600, 700 and 0.8 the points are (0,1), (600,1), (700,0.8). The
    /// points stay in ascending x only while MaxVDCLinkWithoutDerating is below
    /// MaxVDCLinkWithDerating.
    /// </summary>
    public CurveData2D DeratingDcLinkVoltage
    {
        get
        {
            // A new curve and list are created on each read, so repeated reads do not share one
            // instance.
            return new CurveData2D(new List<CurvePoint2D>
            {
                new(0, 1),
                new(MaxVDCLinkWithoutDerating, 1),
                new(MaxVDCLinkWithDerating, DeratingFactorVDCLink)
            });
        }
    }

    /// <summary>
    /// Same shape as the DC link curve: with MaxAmbientTempWithoutDerating 40,
    /// MaxAmbientTempWithDerating 55 and factor 0.7 the points are (0,1), (40,1), (55,0.7).
    /// </summary>
    public CurveData2D DeratingAmbientTemperature
    {
        get
        {
            return new CurveData2D(new List<CurvePoint2D>
            {
                new(0, 1),
                new(MaxAmbientTempWithoutDerating, 1),
                new(MaxAmbientTempWithDerating, DeratingFactorAmbientTemp)
            });
        }
    }

    /// <summary>
    /// The first two points keep factor 1 up to NominalPulseFrequency; the F1 to F3 points place
    /// each factor at the nominal frequency times its relative value, so nominal 4 with relative
    /// values 1.5, 2 and 4 gives x positions 6, 8 and 16. The relative values must grow from F1 to
    /// F3 for the points to stay in ascending x.
    /// </summary>
    public CurveData2D DeratingPulseFrequency
    {
        get
        {
            return new CurveData2D(new List<CurvePoint2D>
            {
                new(0, 1),
                new(NominalPulseFrequency, 1),
                new(NominalPulseFrequency * RelativeNominalPulseFreqForFactorF1, PulseFreqDeratingFactorF1),
                new(NominalPulseFrequency * RelativeNominalPulseFreqForFactorF2, PulseFreqDeratingFactorF2),
                new(NominalPulseFrequency * RelativeNominalPulseFreqForFactorF3, PulseFreqDeratingFactorF3)
            });
        }
    }

    /// <summary>
    /// Unlike the other curves this one rises: it starts at the derating factor at frequency 0 and
    /// reaches 1 at MaxOutputFreqWithDerating, e.g. factor 0.5 and limit 10 give (0,0.5), (10,1),
    /// (Double.MaxValue,1).
    /// </summary>
    public CurveData2D? DeratingOutputFrequency
    {
        get
        {
            // Both nullable parameters are needed; a missing one yields no curve, so callers must
            // handle null.
            if (!DeratingFactorOutputFrequency.HasValue || !MaxOutputFreqWithDerating.HasValue)
            {
                return null;
            }

            // The last point at Double.MaxValue extends the factor 1 segment over every higher
            // frequency.
            return new CurveData2D(new List<CurvePoint2D>
            {
                new(0, DeratingFactorOutputFrequency.Value),
                new(MaxOutputFreqWithDerating.Value, 1),
                new(Double.MaxValue, 1)
            });
        }
    }

    /// <summary>
    /// Passes every stored value, including the private derating parameters and the nullable ones,
    /// straight back into the constructor in the order it declares them.
    /// </summary>
    public PowerStackData Clone()
    {
        return new PowerStackData(
            ReferenceCurrent,
            TimeConstant,
            ReserveFactor,
            OverloadFactor,
            WarningLimit,
            ErrorLimit,
            DeratingFactorVDCLink,
            MaxVDCLinkWithoutDerating,
            MaxVDCLinkWithDerating,
            DeratingFactorAmbientTemp,
            MaxAmbientTempWithoutDerating,
            MaxAmbientTempWithDerating,
            DeratingFactorOutputFrequency,
            MaxOutputFreqWithDerating,
            NominalPulseFrequency,
            RelativeNominalPulseFreqForFactorF1,
            PulseFreqDeratingFactorF1,
            RelativeNominalPulseFreqForFactorF2,
            PulseFreqDeratingFactorF2,
            RelativeNominalPulseFreqForFactorF3,
            PulseFreqDeratingFactorF3,
            TimeConstantPower,
            PowerAvg);
    }

    /// <summary>
    /// Compares all 23 fields one by one through Compare.Double.IsEqual and returns false at the
    /// first mismatch; it returns true only if every comparison passes.
    /// </summary>
    public override bool Equals(object? obj)
    {
        // Null is never equal to an instance; this check runs before the identity shortcut.
        if (obj == null)
        {
            return false;
        }

        // Same reference: no field comparison needed.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Anything that is not a PowerStackData, or a type derived from it, is unequal; the
        // pattern also gives typed access to the other instance's private fields.
        if (obj is not PowerStackData powerStackData)
        {
            return false;
        }

        // The public SZDouble values are compared with the same Compare.Double.IsEqual used for
        // the plain doubles below.
        if (!Compare.Double.IsEqual(ReferenceCurrent, powerStackData.ReferenceCurrent))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(TimeConstant, powerStackData.TimeConstant))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(ReserveFactor, powerStackData.ReserveFactor))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(OverloadFactor, powerStackData.OverloadFactor))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(WarningLimit, powerStackData.WarningLimit))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(ErrorLimit, powerStackData.ErrorLimit))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(DeratingFactorVDCLink, powerStackData.DeratingFactorVDCLink))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(MaxVDCLinkWithoutDerating, powerStackData.MaxVDCLinkWithoutDerating))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(MaxVDCLinkWithDerating, powerStackData.MaxVDCLinkWithDerating))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(DeratingFactorAmbientTemp, powerStackData.DeratingFactorAmbientTemp))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(MaxAmbientTempWithoutDerating, powerStackData.MaxAmbientTempWithoutDerating))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(MaxAmbientTempWithDerating, powerStackData.MaxAmbientTempWithDerating))
        {
            return false;
        }

        // The nullable output-frequency parameters, and later TimeConstantPower and PowerAvg, are
        // passed to Compare.Double.IsEqual as they are, nulls included.
        if (!Compare.Double.IsEqual(DeratingFactorOutputFrequency, powerStackData.DeratingFactorOutputFrequency))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(MaxOutputFreqWithDerating, powerStackData.MaxOutputFreqWithDerating))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(NominalPulseFrequency, powerStackData.NominalPulseFrequency))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(RelativeNominalPulseFreqForFactorF1,
                                    powerStackData.RelativeNominalPulseFreqForFactorF1))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(PulseFreqDeratingFactorF1, powerStackData.PulseFreqDeratingFactorF1))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(RelativeNominalPulseFreqForFactorF2,
                                    powerStackData.RelativeNominalPulseFreqForFactorF2))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(PulseFreqDeratingFactorF2, powerStackData.PulseFreqDeratingFactorF2))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(RelativeNominalPulseFreqForFactorF3,
                                    powerStackData.RelativeNominalPulseFreqForFactorF3))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(PulseFreqDeratingFactorF3, powerStackData.PulseFreqDeratingFactorF3))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(TimeConstantPower, powerStackData.TimeConstantPower))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(PowerAvg, powerStackData.PowerAvg))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Combines all 23 fields in the same order Equals checks them; a new HashCode struct is filled
    /// and finalized on each call.
    /// </summary>
    public override int GetHashCode()
    {
        HashCode hashCode = new HashCode();
        hashCode.Add(ReferenceCurrent);
        hashCode.Add(TimeConstant);
        hashCode.Add(ReserveFactor);
        hashCode.Add(OverloadFactor);
        hashCode.Add(WarningLimit);
        hashCode.Add(ErrorLimit);
        hashCode.Add(DeratingFactorVDCLink);
        hashCode.Add(MaxVDCLinkWithoutDerating);
        hashCode.Add(MaxVDCLinkWithDerating);
        hashCode.Add(DeratingFactorAmbientTemp);
        hashCode.Add(MaxAmbientTempWithoutDerating);
        hashCode.Add(MaxAmbientTempWithDerating);
        hashCode.Add(DeratingFactorOutputFrequency);
        hashCode.Add(MaxOutputFreqWithDerating);
        hashCode.Add(NominalPulseFrequency);
        hashCode.Add(RelativeNominalPulseFreqForFactorF1);
        hashCode.Add(PulseFreqDeratingFactorF1);
        hashCode.Add(RelativeNominalPulseFreqForFactorF2);
        hashCode.Add(PulseFreqDeratingFactorF2);
        hashCode.Add(RelativeNominalPulseFreqForFactorF3);
        hashCode.Add(PulseFreqDeratingFactorF3);
        hashCode.Add(TimeConstantPower);
        hashCode.Add(PowerAvg);
        return hashCode.ToHashCode();
    }
}
