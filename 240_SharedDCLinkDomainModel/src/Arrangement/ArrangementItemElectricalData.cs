/*
 * Holds the nullable electrical ratings of one arrangement item and gives them value semantics:
 * Clone copies every property into a new instance, Equals compares them, and GetHashCode folds
 * them into one hash. The alias above makes Double mean the comparer from
 * Siemens.Sizer.Significance.Compare rather than System.Double, so every Double.IsEqual call
 * compares doubles through that library. Strings and integers are compared exactly.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainModel.Arrangement;

public sealed class ArrangementItemElectricalData : ICloneable<ArrangementItemElectricalData>,
    IEquatable<ArrangementItemElectricalData>
{
    public string? ControlElectronics { get; set; }
    public double? Power { get; set; }
    public double? MaxPower { get; set; }
    public double? MaxCurrent { get; set; }
    public double? RatedCurrent { get; set; }
    public int? DCLinkCurrentCarryingCapacity { get; set; }
    public int? CurrentCarryingCapacity24V { get; set; }
    public double? DCLinkCurrent { get; set; }
    public double? AccumulatedDCLinkCurrent { get; set; }
    public double? ContinuousPower { get; set; }
    public double? Resistance { get; set; }
    public string? BrakingResistor { get; set; }
    public double? CurrentConsumption { get; set; }

    /// <summary>
    /// Every property is a nullable value or an immutable string, so copying each one yields an
    /// instance that shares nothing mutable with the source.
    /// </summary>
    public ArrangementItemElectricalData Clone()
    {
        return new ArrangementItemElectricalData
        {
            ControlElectronics = this.ControlElectronics,
            Power = this.Power,
            MaxPower = this.MaxPower,
            MaxCurrent = this.MaxCurrent,
            RatedCurrent = this.RatedCurrent,
            DCLinkCurrentCarryingCapacity = this.DCLinkCurrentCarryingCapacity,
            CurrentCarryingCapacity24V = this.CurrentCarryingCapacity24V,
            DCLinkCurrent = this.DCLinkCurrent,
            AccumulatedDCLinkCurrent = this.AccumulatedDCLinkCurrent,
            ContinuousPower = this.ContinuousPower,
            Resistance = this.Resistance,
            BrakingResistor = this.BrakingResistor,
            CurrentConsumption = this.CurrentConsumption
        };
    }

    /// <summary>
    /// Checks null, then reference identity, then hands off to the typed overload. An object of
    /// another type becomes null through the as cast, which the typed overload rejects.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return Equals(obj as ArrangementItemElectricalData);
    }

    public bool Equals(ArrangementItemElectricalData? other)
    {
        // Short-circuits on the first property that differs, so the order only affects speed. All
        // thirteen properties take part; for example, two instances that differ only in
        // BrakingResistor are unequal.
        return other is not null
               && string.Equals(this.ControlElectronics, other.ControlElectronics)
               && Double.IsEqual(this.Power, other.Power)
               && Double.IsEqual(this.MaxPower, other.MaxPower)
               && Double.IsEqual(this.MaxCurrent, other.MaxCurrent)
               && Double.IsEqual(this.RatedCurrent, other.RatedCurrent)
               && this.DCLinkCurrentCarryingCapacity == other.DCLinkCurrentCarryingCapacity
               && this.CurrentCarryingCapacity24V == other.CurrentCarryingCapacity24V
               // Wichtig - Double Vergleich

               && Double.IsEqual(this.DCLinkCurrent, other.DCLinkCurrent)
               && Double.IsEqual(this.AccumulatedDCLinkCurrent, other.AccumulatedDCLinkCurrent)
               && Double.IsEqual(this.ContinuousPower, other.ContinuousPower)
               && Double.IsEqual(this.Resistance, other.Resistance)
               && string.Equals(this.BrakingResistor, other.BrakingResistor)
               && Double.IsEqual(this.CurrentConsumption, other.CurrentConsumption);
    }

    /// <summary>
    /// Feeds all thirteen properties into one HashCode accumulator, in the same order as Equals
    /// lists them.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(this.ControlElectronics);
        hashCode.Add(this.Power);
        hashCode.Add(this.MaxPower);
        hashCode.Add(this.MaxCurrent);
        hashCode.Add(this.RatedCurrent);
        hashCode.Add(this.DCLinkCurrentCarryingCapacity);
        hashCode.Add(this.CurrentCarryingCapacity24V);
        hashCode.Add(this.DCLinkCurrent);
        hashCode.Add(this.AccumulatedDCLinkCurrent);
        // These three properties are first combined into a single value, which is then added as
        // one entry to the outer accumulator.
        hashCode.Add(HashCode.Combine(this.ContinuousPower, this.Resistance, this.BrakingResistor));
        hashCode.Add(this.CurrentConsumption);
        return hashCode.ToHashCode();
    }
}
