/*
 * Holds the catalog data of one planetary gearbox as a value object: nullable numeric ratings such
 * as backlash, torques, stiffness, service lives and bearing values, along with two flags, a stage
 * count and three stage records. The single constructor supplies every value, and getter-only
 * properties expose them, so an instance cannot change after construction. Equality is by value.
 * Equals checks each property in turn, and GetHashCode folds the same twenty properties into one
 * hash, so two separately built instances with matching data compare equal.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.GearedMotor;
/// <summary>
/// The generic base takes this class as its own type argument, and the Equals and GetHashCode
/// overrides below define what equality means for it.
/// </summary>
public class PlanetaryGearboxCatalogValues : EqualityComparerBase<PlanetaryGearboxCatalogValues>
{
    /// <summary>
    /// Copies each argument straight into its property with no validation or defaulting, so null
    /// ratings, null stages or any Stages4Check value are stored exactly as given.
    /// </summary>
    public PlanetaryGearboxCatalogValues(SZDouble? standardBacklash,  SZDouble? reducedBacklash, SZDouble? tiltingTorque, SZDouble? torsionalStiffness, SZDouble? maxBendingMoment,
        SZDouble? serviceLifeGearbox, SZDouble? serviceLifeOutputBearing, SZDouble? bearingCoefficientP, SZDouble? innerShaftLength, SZDouble? tiltingCoefficientK1,
        SZDouble? maxRadialForce, GearboxBearingType? secondOutputBearingType, CurveData2D? secondOutputBearingMaxForce, SZDouble? outputBearingsDistance,
        bool allowRatingByFatigueStrength, bool allowOutputBearingLifetime, int stages4Check, PlanetaryGearboxStage stage1, PlanetaryGearboxStage stage2, PlanetaryGearboxStage stage3)
    {
        StandardBacklash = standardBacklash;
        ReducedBacklash = reducedBacklash;
        TiltingTorque = tiltingTorque;
        TorsionalStiffness = torsionalStiffness;
        MaxBendingMoment = maxBendingMoment;
        ServiceLifeGearbox = serviceLifeGearbox;
        ServiceLifeOutputBearing = serviceLifeOutputBearing;
        BearingCoefficientP = bearingCoefficientP;
        InnerShaftLength = innerShaftLength;
        TiltingCoefficientK1 = tiltingCoefficientK1;
        MaxRadialForce = maxRadialForce;
        SecondOutputBearingType = secondOutputBearingType;
        SecondOutputBearingMaxForce = secondOutputBearingMaxForce;
        OutputBearingsDistance = outputBearingsDistance;
        AllowRatingByFatigueStrength = allowRatingByFatigueStrength;
        // This is the one argument whose property has a different name: allowOutputBearingLifetime
        // ends up in AllowDisplayOfOutputBearingLifetime, so check this line when adding or
        // renaming parameters.
        AllowDisplayOfOutputBearingLifetime = allowOutputBearingLifetime;
        Stages4Check = stages4Check;
        Stage1 = stage1;
        Stage2 = stage2;
        Stage3 = stage3;
    }

    /// <summary>
    /// Getter-only properties set once in the constructor. The type offers no way to change a
    /// rating afterwards, so a changed catalog value needs a new instance.
    /// </summary>
    public SZDouble? StandardBacklash { get; }
    public SZDouble? ReducedBacklash { get; }
    public SZDouble? TiltingTorque { get; }
    public SZDouble? TorsionalStiffness { get; }
    public SZDouble? MaxBendingMoment { get; }
    public SZDouble? ServiceLifeGearbox { get; }
    public SZDouble? ServiceLifeOutputBearing { get; }
    public SZDouble? BearingCoefficientP { get; }
    public SZDouble? InnerShaftLength  { get; }
    public SZDouble? TiltingCoefficientK1  { get; }
    public SZDouble? MaxRadialForce  { get; }
    public GearboxBearingType? SecondOutputBearingType { get; }
    public CurveData2D? SecondOutputBearingMaxForce { get; }
    public SZDouble? OutputBearingsDistance { get; }
    public bool AllowRatingByFatigueStrength { get; }
    public bool AllowDisplayOfOutputBearingLifetime { get; }
    public int Stages4Check { get; }
    /// <summary>
    /// The null! initializer only silences nullable analysis. The constructor overwrites all three
    /// stages with its arguments, which may still be null at run time.
    /// </summary>
    public PlanetaryGearboxStage Stage1 { get; } = null!;
    public PlanetaryGearboxStage Stage2 { get; } = null!;
    public PlanetaryGearboxStage Stage3 { get; } = null!;

    /// <summary>
    /// Reference identity returns true at once. The type pattern returns false for null or an
    /// unrelated type. Properties are then compared in declaration order, and the first mismatch
    /// ends the check.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not PlanetaryGearboxCatalogValues other) return false;

        // The SZDouble ratings go through Compare.Double.IsNullableEqual rather than operator ==,
        // so that helper decides when two nullable values count as matching.
        if (!Compare.Double.IsNullableEqual(StandardBacklash, other.StandardBacklash)) return false;
        if (!Compare.Double.IsNullableEqual(ReducedBacklash, other.ReducedBacklash)) return false;
        if (!Compare.Double.IsNullableEqual(TiltingTorque, other.TiltingTorque)) return false;
        if (!Compare.Double.IsNullableEqual(TorsionalStiffness, other.TorsionalStiffness)) return false;
        if (!Compare.Double.IsNullableEqual(MaxBendingMoment, other.MaxBendingMoment)) return false;
        if (!Compare.Double.IsNullableEqual(ServiceLifeGearbox, other.ServiceLifeGearbox)) return false;
        if (!Compare.Double.IsNullableEqual(ServiceLifeOutputBearing, other.ServiceLifeOutputBearing)) return false;
        if (!Compare.Double.IsNullableEqual(BearingCoefficientP, other.BearingCoefficientP)) return false;
        if (!Compare.Double.IsNullableEqual(InnerShaftLength, other.InnerShaftLength)) return false;
        if (!Compare.Double.IsNullableEqual(TiltingCoefficientK1, other.TiltingCoefficientK1)) return false;
        if (!Compare.Double.IsNullableEqual(MaxRadialForce, other.MaxRadialForce)) return false;
        // A nullable enum compared with == is equal only when both sides are null or both hold the
        // same member.
        if (SecondOutputBearingType != other.SecondOutputBearingType) return false;
        // EqualityComparer.Default accepts null on either side and otherwise defers to the curve's
        // own Equals, so curve equality is whatever CurveData2D defines.
        if (!EqualityComparer<CurveData2D?>.Default.Equals(SecondOutputBearingMaxForce, other.SecondOutputBearingMaxForce)) return false;
        if (!Compare.Double.IsNullableEqual(OutputBearingsDistance, other.OutputBearingsDistance)) return false;
        if (AllowRatingByFatigueStrength != other.AllowRatingByFatigueStrength) return false;
        if (AllowDisplayOfOutputBearingLifetime != other.AllowDisplayOfOutputBearingLifetime) return false;
        if (Stages4Check != other.Stages4Check) return false;
        // Stages compare through their own Equals. If the stage type does not override it, two
        // separately built catalogs match here only when they share the same stage objects.
        if (!EqualityComparer<PlanetaryGearboxStage?>.Default.Equals(Stage1, other.Stage1)) return false;
        if (!EqualityComparer<PlanetaryGearboxStage?>.Default.Equals(Stage2, other.Stage2)) return false;
        if (!EqualityComparer<PlanetaryGearboxStage?>.Default.Equals(Stage3, other.Stage3)) return false;

        return true;
    }

    /// <summary>
    /// Adds every property that Equals compares. The order of Add calls fixes the resulting number,
    /// so reordering changes hash values but not equality. A null property contributes the fixed
    /// hash for null.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(StandardBacklash);
        hashCode.Add(ReducedBacklash);
        hashCode.Add(TorsionalStiffness);
        hashCode.Add(MaxBendingMoment);
        hashCode.Add(TiltingTorque);
        hashCode.Add(ServiceLifeGearbox);
        hashCode.Add(ServiceLifeOutputBearing);
        hashCode.Add(BearingCoefficientP);
        hashCode.Add(InnerShaftLength);
        hashCode.Add(TiltingCoefficientK1);
        hashCode.Add(MaxRadialForce);
        hashCode.Add(SecondOutputBearingType);
        hashCode.Add(SecondOutputBearingMaxForce);
        hashCode.Add(OutputBearingsDistance);
        hashCode.Add(AllowRatingByFatigueStrength);
        hashCode.Add(AllowDisplayOfOutputBearingLifetime);
        hashCode.Add(Stages4Check);
        hashCode.Add(Stage1);
        hashCode.Add(Stage2);
        hashCode.Add(Stage3);
        return hashCode.ToHashCode();
    }
}
