/*
 * Holds one gearbox selection as four read-only values that the constructor sets once: product
 * data, mechanical dimensioning status, dimensioning results and motor ventilation. Equality is by
 * value over all four members. The hash code combines the same four, so equal instances hash
 * alike.
 */
namespace Shared.Motor.DomainModel.GearedMotor;

using System;
using System.Collections.Generic;
using Common.DomainModel.Commons;
using ProductData;

public class GearBox : EqualityComparerBase<GearBox>
{
    public GearBox(GearBoxProductData productData, GearBoxMechDimensioningStatus dimensioningStatus,
        GearBoxDimensioningResults dimensioningResults, Hydra.HydraMotorVentilation motorVentilation)
    {
        ProductData = productData;
        MechDimensioningStatus = dimensioningStatus;
        DimensioningResults = dimensioningResults;
        MotorVentilation = motorVentilation;
    }

    public GearBoxProductData ProductData { get; }
    public GearBoxMechDimensioningStatus MechDimensioningStatus { get; }
    public GearBoxDimensioningResults DimensioningResults { get; }
    public Hydra.HydraMotorVentilation MotorVentilation { get; }

    /// <summary>
    /// Reference identity returns true at once. Otherwise obj must be a GearBox, so null or another
    /// type gives false. The three data members are compared through their default equality
    /// comparers and the ventilation with ==, and the first mismatch ends the chain with false.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is GearBox toCompare &&
               EqualityComparer<GearBoxProductData>.Default.Equals(ProductData, toCompare.ProductData) &&
               EqualityComparer<GearBoxMechDimensioningStatus>.Default.Equals(MechDimensioningStatus, toCompare.MechDimensioningStatus) &&
               EqualityComparer<GearBoxDimensioningResults>.Default.Equals(DimensioningResults, toCompare.DimensioningResults) &&
               MotorVentilation == toCompare.MotorVentilation;
    }

    /// <summary>
    /// Feeds the same four members that Equals compares into HashCode, so two instances that Equals
    /// accepts produce the same hash.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(EqualityComparer<GearBoxProductData>.Default.GetHashCode(ProductData));
        hashCode.Add(EqualityComparer<GearBoxMechDimensioningStatus>.Default.GetHashCode(MechDimensioningStatus));
        hashCode.Add(EqualityComparer<GearBoxDimensioningResults>.Default.GetHashCode(DimensioningResults));
        hashCode.Add(MotorVentilation);
        return hashCode.ToHashCode();
    }
}
