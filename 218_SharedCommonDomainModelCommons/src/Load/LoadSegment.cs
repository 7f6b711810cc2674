/*
 * Holds one load segment as a mutable set of numeric values, flags, enums and a gear list. The
 * values cover duration, speeds, effect components (static, gravity, friction, regenerative and
 * without-efficiency variants), accelerations, positions and added quantities. IsValid is worked
 * out from a few of these values each time it is read. Clone makes a deep copy in which the gear
 * list is rebuilt and renumbered by CloneGearDataList. Equals and GetHashCode feed the same
 * members, so any member added to one must also be added to the other.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons.Load;

public sealed class LoadSegment : ICloneable<LoadSegment>, IEquatable<LoadSegment>
{
    /// <summary>
    /// Each read recomputes validity and writes it back into _isValid, so a value set through the
    /// setter only lasts until the next read. A segment is valid when Duration is above zero (a NaN
    /// Duration fails) and EndSpeed, both static effects and MaxInertia are numbers.
    /// StartAcceleration may be NaN only when AccelRun is 0. EndAcceleration may be NaN unless
    /// AccelRun is 2. Example: AccelRun 2 with a NaN EndAcceleration is invalid, while AccelRun 1
    /// with the same NaN is valid as long as StartAcceleration is a number.
    /// </summary>
    public bool IsValid
    {
        get
        {
            _isValid = Duration > 0 && !double.IsNaN(EndSpeed) && !double.IsNaN(StartEffectStatic) && !double.IsNaN(EndEffectStatic) && !double.IsNaN(MaxInertia) && (!double.IsNaN(StartAcceleration) || (AccelRun == 0)) && (!double.IsNaN(EndAcceleration) || (AccelRun != 2));
            return _isValid;
        }
        set => _isValid = value;
    }

    /// <summary>
    /// Backing value for IsValid. Only the setter and the getter's own recomputation write it.
    /// </summary>
    private bool _isValid;
    public double Duration { get; set; }
    public double StartSpeed { get; set; }
    public double EndSpeed { get; set; }
    public double StartEffect { get; set; }
    public double EndEffect { get; set; }
    public double StartEffectStatic { get; set; }
    public double EndEffectStatic { get; set; }
    public double StartEffectGravity { get; set; }
    public double EndEffectGravity { get; set; }
    public double StartEffectFriction { get; set; }
    public double EndEffectFriction { get; set; }

    public double StartEffectGravityRegenerative { get; set; }
    public double EndEffectGravityRegenerative { get; set; }
    public double StartEffectGravityWithoutEfficiency { get; set; }
    public double EndEffectGravityWithoutEfficiency { get; set; }
    public double StartEffectFrictionRegenerative { get; set; }
    public double EndEffectFrictionRegenerative { get; set; }
    public double StartEffectFrictionWithoutEfficiency { get; set; }
    public double EndEffectFrictionWithoutEfficiency { get; set; }
    public double TotalEfficiency { get; set; }
    public bool Brake { get; set; }
    public PauseType PauseType { get; set; }
    public double MaxInertia { get; set; }
    public double StartAcceleration { get; set; }
    public double EndAcceleration { get; set; }
    public double KineticEnergy { get; set; }
    public long AccelRun { get; set; }
    /// <summary>
    /// The only reference-type member. Clone rebuilds it instead of sharing it between copies.
    /// </summary>
    public GearDataList Gears { get; set; }
    public bool IsLast { get; set; }
    public double StartLocation { get; set; }
    public double EndLocation { get; set; }
    public double AddMass { get; set; }
    public double PolarDistance { get; set; }
    public double PolarAngle { get; set; }
    public double AddForce { get; set; }
    public double AddInertia { get; set; }
    public double AddTorque { get; set; }
    public double AddAngle { get; set; }
    public MovementType TypeOfMovement { get; set; }
    public int MovementIndex { get; set; }
    public bool FirstSplitForEfficiency { get; set; }
    public bool IsBackWard { get; set; }
    public bool IsStartRegenerative { get; set; }
    public bool IsEndRegenerative { get; set; }
    public bool IsStartOfSection { get; set; }
    /// <summary>
    /// The Clone method makes a copy of all the properties of the cloned object.
    /// </summary>
    /// <returns>returns a new loadSegment object by copying all the data of the cloned object.</returns>
    public LoadSegment Clone()
    {
        // Every member except the gear list is a value type or enum and is copied by value.
        // IsValid is assigned last, from a freshly recomputed read of the source.
        return new LoadSegment
        {
            AccelRun = this.AccelRun,
            Brake = this.Brake,
            PauseType = this.PauseType,
            Duration = this.Duration,
            EndAcceleration = this.EndAcceleration,
            EndSpeed = this.EndSpeed,
            EndEffect = this.EndEffect,
            EndEffectStatic = this.EndEffectStatic,
            MaxInertia = this.MaxInertia,
            StartAcceleration = this.StartAcceleration,
            StartSpeed = this.StartSpeed,
            StartEffect = this.StartEffect,
            StartEffectStatic = this.StartEffectStatic,
            StartEffectGravity = this.StartEffectGravity,
            StartEffectFriction = this.StartEffectFriction,
            EndEffectGravity = this.EndEffectGravity,
            EndEffectFriction = this.EndEffectFriction,
            StartEffectGravityRegenerative = this.StartEffectGravityRegenerative,
            StartEffectGravityWithoutEfficiency = this.StartEffectGravityWithoutEfficiency,
            StartEffectFrictionRegenerative = this.StartEffectFrictionRegenerative,
            StartEffectFrictionWithoutEfficiency = this.StartEffectFrictionWithoutEfficiency,
            EndEffectGravityRegenerative = this.EndEffectGravityRegenerative,
            EndEffectGravityWithoutEfficiency = this.EndEffectGravityWithoutEfficiency,
            EndEffectFrictionRegenerative = this.EndEffectFrictionRegenerative,
            EndEffectFrictionWithoutEfficiency = this.EndEffectFrictionWithoutEfficiency,
            TotalEfficiency = this.TotalEfficiency,
            Gears = CloneGearDataList(this.Gears),
            StartLocation = this.StartLocation,
            EndLocation = this.EndLocation,
            AddMass = this.AddMass,
            PolarDistance = this.PolarDistance,
            PolarAngle = this.PolarAngle,
            AddForce = this.AddForce,
            AddInertia = this.AddInertia,
            AddTorque = this.AddTorque,
            AddAngle = this.AddAngle,
            TypeOfMovement = this.TypeOfMovement,
            MovementIndex = this.MovementIndex,
            IsLast = this.IsLast,
            KineticEnergy = this.KineticEnergy,
            FirstSplitForEfficiency = this.FirstSplitForEfficiency,
            IsBackWard = this.IsBackWard,
            IsStartOfSection = this.IsStartOfSection,
            IsStartRegenerative = this.IsStartRegenerative,
            IsEndRegenerative = this.IsEndRegenerative,
            IsValid = this.IsValid,
        };
    }
    /// <summary>
    /// Returns null for a null list. Otherwise it builds a new list whose entries are clones of the
    /// source entries, each given an Index equal to its position.
    /// </summary>
    public GearDataList CloneGearDataList(GearDataList gears)
    {
        if (gears is null)
        {
            return null;
        }
        // The source count is passed to the new list's constructor before any entries are added.
        var gearList = new GearDataList(gears.Count);
        for (var i = 0; i < gears.Count; i++)
        {
            var gear = gears[i].Clone();
            // Renumbering makes the copy's indexes run 0 to Count-1 whatever the source indexes
            // were. For example, source indexes 3 and 7 become 0 and 1. The Index of each source
            // entry itself is not changed.
            gear.Index = i;
            gearList.Add(gear);
        }

        return gearList;
    }

    /// <summary>
    /// Anything that is not a LoadSegment becomes null through the as cast and compares unequal.
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as LoadSegment);

    public bool Equals(LoadSegment other)
    {
        // Doubles are compared with double.Equals, which treats NaN as equal to NaN. So two
        // segments with the same NaN accelerations still compare equal, where the == operator
        // would not. Reading IsValid on both sides recomputes it from their current values. Gears
        // go through object.Equals, so their comparison depends on GearDataList's own Equals.
        return other != null &&
               IsValid == other.IsValid &&
               Duration.Equals(other.Duration) &&
               StartSpeed.Equals(other.StartSpeed) &&
               EndSpeed.Equals(other.EndSpeed) &&
               StartEffect.Equals(other.StartEffect) &&
               EndEffect.Equals(other.EndEffect) &&
               StartEffectStatic.Equals(other.StartEffectStatic) &&
               EndEffectStatic.Equals(other.EndEffectStatic) &&
               StartEffectGravity.Equals(other.StartEffectGravity) &&
               EndEffectGravity.Equals(other.EndEffectGravity) &&
               StartEffectFriction.Equals(other.StartEffectFriction) &&
               EndEffectFriction.Equals(other.EndEffectFriction) &&
               StartEffectGravityRegenerative.Equals(other.StartEffectGravityRegenerative) &&
               StartEffectGravityWithoutEfficiency.Equals(other.StartEffectGravityWithoutEfficiency) &&
               EndEffectGravityRegenerative.Equals(other.EndEffectGravityRegenerative) &&
               EndEffectGravityWithoutEfficiency.Equals(other.EndEffectGravityWithoutEfficiency) &&
               StartEffectFrictionRegenerative.Equals(other.StartEffectFrictionRegenerative) &&
               StartEffectFrictionWithoutEfficiency.Equals(other.StartEffectFrictionWithoutEfficiency) &&
               EndEffectFrictionRegenerative.Equals(other.EndEffectFrictionRegenerative) &&
               EndEffectFrictionWithoutEfficiency.Equals(other.EndEffectFrictionWithoutEfficiency) &&
               TotalEfficiency.Equals(other.TotalEfficiency) &&
               PauseType == other.PauseType &&
               Brake == other.Brake &&
               MaxInertia.Equals(other.MaxInertia) &&
               StartAcceleration.Equals(other.StartAcceleration) &&
               EndAcceleration.Equals(other.EndAcceleration) &&
               KineticEnergy.Equals(other.KineticEnergy) &&
               AccelRun == other.AccelRun &&
               Equals(Gears, other.Gears) &&
               IsLast == other.IsLast &&
               StartLocation.Equals(other.StartLocation) &&
               EndLocation.Equals(other.EndLocation) &&
               AddMass.Equals(other.AddMass) &&
               AddForce.Equals(other.AddForce) &&
               AddInertia.Equals(other.AddInertia) &&
               AddTorque.Equals(other.AddTorque) &&
               AddAngle.Equals(other.AddAngle) &&
               TypeOfMovement == other.TypeOfMovement &&
               MovementIndex == other.MovementIndex &&
               FirstSplitForEfficiency == other.FirstSplitForEfficiency &&
               IsBackWard == other.IsBackWard &&
               IsStartOfSection == other.IsStartOfSection &&
               IsStartRegenerative == other.IsStartRegenerative &&
               IsEndRegenerative == other.IsEndRegenerative;
    }

    public override int GetHashCode()
    {
        // The members are added one at a time because HashCode.Combine takes at most eight values.
        // The set matches Equals, so equal segments give equal hashes. Every member is settable,
        // so changing one after the segment has been used as a hash key changes its hash.
        var hash = new HashCode();
        hash.Add(IsValid);
        hash.Add(Duration);
        hash.Add(StartSpeed);
        hash.Add(EndSpeed);
        hash.Add(StartEffect);
        hash.Add(EndEffect);
        hash.Add(StartEffectStatic);
        hash.Add(EndEffectStatic);
        hash.Add(StartEffectGravity);
        hash.Add(EndEffectGravity);
        hash.Add(StartEffectFriction);
        hash.Add(EndEffectFriction);
        hash.Add(StartEffectGravityRegenerative);
        hash.Add(StartEffectGravityWithoutEfficiency);
        hash.Add(StartEffectFrictionRegenerative);
        hash.Add(StartEffectFrictionWithoutEfficiency);
        hash.Add(EndEffectGravityRegenerative);
        hash.Add(EndEffectGravityWithoutEfficiency);
        hash.Add(EndEffectFrictionRegenerative);
        hash.Add(EndEffectFrictionWithoutEfficiency);
        hash.Add(TotalEfficiency);
        hash.Add(Brake);
        hash.Add(PauseType);
        hash.Add(MaxInertia);
        hash.Add(StartAcceleration);
        hash.Add(EndAcceleration);
        hash.Add(KineticEnergy);
        hash.Add(AccelRun);
        // Relies on GearDataList's GetHashCode, just as Equals relies on its Equals.
        hash.Add(Gears);
        hash.Add(IsLast);
        hash.Add(StartLocation);
        hash.Add(EndLocation);
        hash.Add(AddMass);
        hash.Add(AddForce);
        hash.Add(AddInertia);
        hash.Add(AddTorque);
        hash.Add(AddAngle);
        hash.Add(TypeOfMovement);
        hash.Add(MovementIndex);
        hash.Add(FirstSplitForEfficiency);
        hash.Add(IsBackWard);
        hash.Add(IsStartOfSection);
        hash.Add(IsStartRegenerative);
        hash.Add(IsEndRegenerative);
        return hash.ToHashCode();
    }
}
