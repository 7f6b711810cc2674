/*
 * Holds the braking figures of one axis as a value object. The axis id is fixed at construction,
 * while the five numeric figures stay settable. Clone copies all six values into a new instance.
 * Equality matches the id exactly and compares each figure through Compare.Double.IsEqual.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.Interfaces.DomainClasses;

public class ElectricalBrakeInformation : ICloneable<ElectricalBrakeInformation>, IEquatable<ElectricalBrakeInformation>
{
    public string AxisId { get; }
    public double MaximumRpm { get; set; }
    public double MaximumDecelerationRpm { get; set; }
    public double Energy { get; set; }
    public double BrakingEffect { get; set; }
    public double Power { get; set; }

    /// <summary>
    /// Takes maximum deceleration rpm before maximum rpm, the reverse of the property order, so
    /// positional callers must keep that order; Clone depends on it too.
    /// </summary>
    public ElectricalBrakeInformation(string axisId, double maximumDecelerationRpm, double maximumRpm, double energy, double brakingEffect, double power)
    {
        AxisId = axisId;
        MaximumDecelerationRpm = maximumDecelerationRpm;
        MaximumRpm = maximumRpm;
        Energy = energy;
        BrakingEffect = brakingEffect;
        Power = power;
    }

    public ElectricalBrakeInformation Clone()
    {
        return new ElectricalBrakeInformation(AxisId, MaximumDecelerationRpm, MaximumRpm, Energy, BrakingEffect, Power);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ElectricalBrakeInformation);
    }

    public bool Equals(ElectricalBrakeInformation other)
    {
        return other != null &&
               AxisId == other.AxisId &&
               Compare.Double.IsEqual(MaximumDecelerationRpm, other.MaximumDecelerationRpm) &&
               Compare.Double.IsEqual(MaximumRpm, other.MaximumRpm) &&
               Compare.Double.IsEqual(Energy, other.Energy) &&
               Compare.Double.IsEqual(BrakingEffect, other.BrakingEffect) &&
               Compare.Double.IsEqual(Power, other.Power);
    }

    public override int GetHashCode()
    {
        // The settable figures feed the hash, so editing one while the instance is held in a
        // hash-based collection changes its hash there.
        return HashCode.Combine(AxisId, MaximumDecelerationRpm, MaximumRpm, Energy, BrakingEffect, Power);
    }
}
