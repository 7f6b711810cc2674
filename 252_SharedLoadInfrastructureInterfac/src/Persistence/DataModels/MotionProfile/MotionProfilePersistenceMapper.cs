using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;

public static class MotionProfilePersistenceMapper {
    /// <summary>
    /// Id and Checked are copied straight across because both sides use the same types for them.
    /// </summary>
    public static DomainModel.MotionProfile.AdditionalOption ToDomain(this PersistedAdditionalOption source)
    {
        // A null source fails at once with an ArgumentNullException naming "source", instead of a
        // NullReferenceException at the first property read. The same guard opens every mapper for
        // a reference type in this class.
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            Id = source.Id,
            Checked = source.Checked
        };
    }

    public static PersistedAdditionalOption ToPersisted(this DomainModel.MotionProfile.AdditionalOption source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            Id = source.Id,
            Checked = source.Checked
        };
    }

    /// <summary>
    /// MovementKey is copied unchanged. Type is converted through the brake movement type overload
    /// below.
    /// </summary>
    public static BrakeMovementItem ToDomain(this PersistedBrakeMovementItem source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            MovementKey = source.MovementKey,
            Type = source.Type.ToDomain()
        };
    }

    /// <summary>
    /// This is the inverse of the brake movement mapping above. The key passes through unchanged,
    /// and the type goes through the persisted enum overload.
    /// </summary>
    public static PersistedBrakeMovementItem ToPersisted(this BrakeMovementItem source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            MovementKey = source.MovementKey,
            Type = source.Type.ToPersisted()
        };
    }

    /// <summary>
    /// This and the other enum mappers have no null guard because enums are value types and cannot
    /// be null. The conversion itself depends entirely on ConvertEnum, with the source and target
    /// enum types given as explicit type arguments.
    /// </summary>
    public static BrakeMovementType ToDomain(this PersistedBrakeMovementType source)
    {
        return source.ConvertEnum<PersistedBrakeMovementType, BrakeMovementType>();
    }

    /// <summary>
    /// This converts in the reverse direction of the method above, with the two type arguments
    /// swapped.
    /// </summary>
    public static PersistedBrakeMovementType ToPersisted(this BrakeMovementType source)
    {
        return source.ConvertEnum<BrakeMovementType, PersistedBrakeMovementType>();
    }

    public static ElectricalBrakingRampData ToDomain(this PersistedElectricalBrakingRampData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            AdditionalAngleOfInclination = source.AdditionalAngleOfInclination.ToDomain(),
            AdditionalForce = source.AdditionalForce.ToDomain(),
            AdditionalMass = source.AdditionalMass.ToDomain(),
            AdditionalMomentOfInertia = source.AdditionalMomentOfInertia.ToDomain(),
            AdditionalTorque = source.AdditionalTorque.ToDomain(),
            DistanceOfDeceleration = source.DistanceOfDeceleration.ToDomain(),
            DurationOfDeceleration = source.DurationOfDeceleration.ToDomain(),
            ElectricalBrakingEnabled = source.ElectricalBrakingEnabled,
            IsBackward = source.IsBackward.ToDomain(),
            MaximumDeceleration = source.MaximumDeceleration.ToDomain(),
            MaxVelocity = source.MaxVelocity.ToDomain(),
            SelectedMovement = source.SelectedMovement.ToDomain()
        };
    }

    public static PersistedElectricalBrakingRampData ToPersisted(this ElectricalBrakingRampData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            AdditionalAngleOfInclination = source.AdditionalAngleOfInclination.ToPersisted(),
            AdditionalForce = source.AdditionalForce.ToPersisted(),
            AdditionalMass = source.AdditionalMass.ToPersisted(),
            AdditionalMomentOfInertia = source.AdditionalMomentOfInertia.ToPersisted(),
            AdditionalTorque = source.AdditionalTorque.ToPersisted(),
            DistanceOfDeceleration = source.DistanceOfDeceleration.ToPersisted(),
            DurationOfDeceleration = source.DurationOfDeceleration.ToPersisted(),
            ElectricalBrakingEnabled = source.ElectricalBrakingEnabled,
            IsBackward = source.IsBackward.ToPersisted(),
            MaximumDeceleration = source.MaximumDeceleration.ToPersisted(),
            MaxVelocity = source.MaxVelocity.ToPersisted(),
            SelectedMovement = source.SelectedMovement.ToPersisted()
        };
    }

    /// <summary>
    /// The model type crosses between the common domain enum and the persisted enum through
    /// ConvertEnum. The full name is spelled out because this ModelType lives in a separate
    /// namespace from the motion-profile types.
    /// </summary>
    public static Shared.Common.DomainModel.Commons.ModelType ToDomain(this PersistedModelType source)
    {
        return source.ConvertEnum<PersistedModelType, Shared.Common.DomainModel.Commons.ModelType>();
    }

    public static PersistedModelType ToPersisted(this Shared.Common.DomainModel.Commons.ModelType source)
    {
        return source.ConvertEnum<Shared.Common.DomainModel.Commons.ModelType, PersistedModelType>();
    }

    /// <summary>
    /// The three validity flags and IsDecelerationVisible are copied directly. ModelType goes
    /// through the enum overload above, and Movements is rebuilt one element at a time.
    /// </summary>
    public static DomainModel.MotionProfile.MotionProfile ToDomain(this PersistedMotionProfile source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            Movements = source.Movements.ConvertAll(m => m.ToDomain()),
            IsValid = source.IsValid,
            IsValidated = source.IsValidated,
            IsDecelerationVisible = source.IsDecelerationVisible,
            ModelType = source.ModelType.ToDomain()
        };
    }

    /// <summary>
    /// This is the inverse of the profile mapping above. The persisted profile gets its own list
    /// built by ConvertAll, holding one persisted movement per domain movement in the same order.
    /// </summary>
    public static PersistedMotionProfile ToPersisted(this DomainModel.MotionProfile.MotionProfile source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            Movements = source.Movements.ConvertAll(m => m.ToPersisted()),
            IsValid = source.IsValid,
            IsValidated = source.IsValidated,
            IsDecelerationVisible = source.IsDecelerationVisible,
            ModelType = source.ModelType.ToPersisted()
        };
    }

    /// <summary>
    /// Unlike the persisted side, the domain movement takes its index through its constructor, so
    /// source.Index is passed there and set again in the initializer. The initializer runs after
    /// the constructor, so the finished object holds source.Index whatever the constructor does
    /// with the value. For example, a stored index of 3 reaches both the constructor and the Index
    /// property as 3.
    /// </summary>
    public static DomainModel.MotionProfile.MotionProfileMovement ToDomain(this PersistedMotionProfileMovement source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new(source.Index) {
            Key = source.Key,
            Acceleration = source.Acceleration.ToDomain(),
            AdditionalAngle = source.AdditionalAngle.ToDomain(),
            AdditionalForce = source.AdditionalForce.ToDomain(),
            AdditionalMass = source.AdditionalMass.ToDomain(),
            AdditionalInertia = source.AdditionalInertia.ToDomain(),
            AdditionalTorque = source.AdditionalTorque.ToDomain(),
            Deceleration = source.Deceleration.ToDomain(),
            Distance = source.Distance.ToDomain(),
            Duration = source.Duration.ToDomain(),
            Index = source.Index,
            IsBackWard = source.IsBackWard.ToDomain(),
            IsMotionDirectionValid = source.IsMotionDirectionValid,
            IsProfileSelectorValid = source.IsProfileSelectorValid,
            IsValid = source.IsValid,
            Jerk = source.Jerk.ToDomain(),
            MaxVelocity = source.MaxVelocity.ToDomain(),
            Name = source.Name.ToDomain(),
            PauseTime = source.PauseTime.ToDomain(),
            PauseType = source.PauseType.ToDomain(),
            PolarAngle = source.PolarAngle.ToDomain(),
            PolarDistance = source.PolarDistance.ToDomain(),
            RecalculationNeedsInCaseOfJerk = source.RecalculationNeedsInCaseOfJerk,
            ResultingAngle = source.ResultingAngle,
            RoundingTime = source.RoundingTime.ToDomain(),
            RoundingType = source.RoundingType.ToDomain(),
            Stepwise = source.Stepwise.ToDomain(),
            SumOfPins = source.SumOfPins,
            Trapezoid = source.Trapezoid.ToDomain(),
            Triangle = source.Triangle.ToDomain()
        };
    }

    public static PersistedMotionProfileMovement ToPersisted(this DomainModel.MotionProfile.MotionProfileMovement source)
    {
        ArgumentNullException.ThrowIfNull(source);

        // The same eight members are copied directly here as in the domain direction. The other
        // twenty-two go through their ToPersisted overloads.
        return new() {
            Key = source.Key,
            Acceleration = source.Acceleration.ToPersisted(),
            AdditionalAngle = source.AdditionalAngle.ToPersisted(),
            AdditionalForce = source.AdditionalForce.ToPersisted(),
            AdditionalMass = source.AdditionalMass.ToPersisted(),
            AdditionalInertia = source.AdditionalInertia.ToPersisted(),
            AdditionalTorque = source.AdditionalTorque.ToPersisted(),
            Deceleration = source.Deceleration.ToPersisted(),
            Distance = source.Distance.ToPersisted(),
            Duration = source.Duration.ToPersisted(),
            Index = source.Index,
            IsBackWard = source.IsBackWard.ToPersisted(),
            IsMotionDirectionValid = source.IsMotionDirectionValid,
            IsProfileSelectorValid = source.IsProfileSelectorValid,
            IsValid = source.IsValid,
            Jerk = source.Jerk.ToPersisted(),
            MaxVelocity = source.MaxVelocity.ToPersisted(),
            Name = source.Name.ToPersisted(),
            PauseTime = source.PauseTime.ToPersisted(),
            PauseType = source.PauseType.ToPersisted(),
            PolarAngle = source.PolarAngle.ToPersisted(),
            PolarDistance = source.PolarDistance.ToPersisted(),
            RecalculationNeedsInCaseOfJerk = source.RecalculationNeedsInCaseOfJerk,
            ResultingAngle = source.ResultingAngle,
            RoundingTime = source.RoundingTime.ToPersisted(),
            RoundingType = source.RoundingType.ToPersisted(),
            Stepwise = source.Stepwise.ToPersisted(),
            SumOfPins = source.SumOfPins,
            Trapezoid = source.Trapezoid.ToPersisted(),
            Triangle = source.Triangle.ToPersisted()
        };
    }

    /// <summary>
    /// The pause type enum is converted through ConvertEnum. The method below reverses it with the
    /// type arguments swapped.
    /// </summary>
    public static Shared.Common.DomainModel.Commons.Enums.PauseType ToDomain(this PersistedPauseType source)
    {
        return source.ConvertEnum<PersistedPauseType, Shared.Common.DomainModel.Commons.Enums.PauseType>();
    }

    public static PersistedPauseType ToPersisted(this Shared.Common.DomainModel.Commons.Enums.PauseType source)
    {
        return source.ConvertEnum<Shared.Common.DomainModel.Commons.Enums.PauseType, PersistedPauseType>();
    }

    /// <summary>
    /// The rounding type enum is handled the same way as the pause type pair above, in both
    /// directions.
    /// </summary>
    public static Shared.Common.DomainModel.Commons.Enums.RoundingType ToDomain(this PersistedRoundingType source)
    {
        return source.ConvertEnum<PersistedRoundingType, Shared.Common.DomainModel.Commons.Enums.RoundingType>();
    }

    public static PersistedRoundingType ToPersisted(this Shared.Common.DomainModel.Commons.Enums.RoundingType source)
    {
        return source.ConvertEnum<Shared.Common.DomainModel.Commons.Enums.RoundingType, PersistedRoundingType>();
    }

    /// <summary>
    /// Each of the eighteen braking unit members is converted on its own. The two UnitGroup members
    /// are mapped separately from their matching Unit members, so a new group member needs its own
    /// line in both methods.
    /// </summary>
    public static DomainModel.MotionProfile.ElectricalBrake.MotionProfileBrakingRequirementsUnits ToDomain(this PersistedMotionProfileBrakingRequirementsUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            AdditionalAngleOfInclinationUnit = source.AdditionalAngleOfInclinationUnit.ToDomain(),
            AdditionalForceUnit = source.AdditionalForceUnit.ToDomain(),
            AdditionalMassUnit = source.AdditionalMassUnit.ToDomain(),
            AdditionalMomentOfInertiaUnit = source.AdditionalMomentOfInertiaUnit.ToDomain(),
            AdditionalTorqueUnit = source.AdditionalTorqueUnit.ToDomain(),
            AngularDistanceOfDecelerationUnit = source.AngularDistanceOfDecelerationUnit.ToDomain(),
            DistanceOfDecelerationUnit = source.DistanceOfDecelerationUnit.ToDomain(),
            DurationOfDecelerationUnit = source.DurationOfDecelerationUnit.ToDomain(),
            ForceRequiredForBrakingUnit = source.ForceRequiredForBrakingUnit.ToDomain(),
            KineticAndPotentialEnergyDissipatedUnit = source.KineticAndPotentialEnergyDissipatedUnit.ToDomain(),
            MaximumAngularDecelerationUnit = source.MaximumAngularDecelerationUnit.ToDomain(),
            MaximumAngularDecelerationUnitGroup = source.MaximumAngularDecelerationUnitGroup.ToDomain(),
            MaximumAngularVelocityUnit = source.MaximumAngularVelocityUnit.ToDomain(),
            MaximumDecelerationUnit = source.MaximumDecelerationUnit.ToDomain(),
            MaximumDecelerationUnitGroup = source.MaximumDecelerationUnitGroup.ToDomain(),
            MaximumVelocityUnit = source.MaximumVelocityUnit.ToDomain(),
            PeakPowerDissipatedUnit = source.PeakPowerDissipatedUnit.ToDomain(),
            TorqueRequiredForBrakingUnit = source.TorqueRequiredForBrakingUnit.ToDomain()
        };
    }

    /// <summary>
    /// This is the inverse of the braking units mapping above. It uses the same eighteen members in
    /// the same order and the ToPersisted overload for each.
    /// </summary>
    public static PersistedMotionProfileBrakingRequirementsUnits ToPersisted(this DomainModel.MotionProfile.ElectricalBrake.MotionProfileBrakingRequirementsUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            AdditionalAngleOfInclinationUnit = source.AdditionalAngleOfInclinationUnit.ToPersisted(),
            AdditionalForceUnit = source.AdditionalForceUnit.ToPersisted(),
            AdditionalMassUnit = source.AdditionalMassUnit.ToPersisted(),
            AdditionalMomentOfInertiaUnit = source.AdditionalMomentOfInertiaUnit.ToPersisted(),
            AdditionalTorqueUnit = source.AdditionalTorqueUnit.ToPersisted(),
            AngularDistanceOfDecelerationUnit = source.AngularDistanceOfDecelerationUnit.ToPersisted(),
            DistanceOfDecelerationUnit = source.DistanceOfDecelerationUnit.ToPersisted(),
            DurationOfDecelerationUnit = source.DurationOfDecelerationUnit.ToPersisted(),
            ForceRequiredForBrakingUnit = source.ForceRequiredForBrakingUnit.ToPersisted(),
            KineticAndPotentialEnergyDissipatedUnit = source.KineticAndPotentialEnergyDissipatedUnit.ToPersisted(),
            MaximumAngularDecelerationUnit = source.MaximumAngularDecelerationUnit.ToPersisted(),
            MaximumAngularDecelerationUnitGroup = source.MaximumAngularDecelerationUnitGroup.ToPersisted(),
            MaximumAngularVelocityUnit = source.MaximumAngularVelocityUnit.ToPersisted(),
            MaximumDecelerationUnit = source.MaximumDecelerationUnit.ToPersisted(),
            MaximumDecelerationUnitGroup = source.MaximumDecelerationUnitGroup.ToPersisted(),
            MaximumVelocityUnit = source.MaximumVelocityUnit.ToPersisted(),
            PeakPowerDissipatedUnit = source.PeakPowerDissipatedUnit.ToPersisted(),
            TorqueRequiredForBrakingUnit = source.TorqueRequiredForBrakingUnit.ToPersisted()
        };
    }

    public static DomainModel.MotionProfile.MotionProfileTableUnits ToDomain(this PersistedMotionProfileTableUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            AccelerationTimeUnit = source.AccelerationTimeUnit.ToDomain(),
            AccelerationUnit = source.AccelerationUnit.ToDomain(),
            AdditionalAngleUnit = source.AdditionalAngleUnit.ToDomain(),
            AdditionalForceUnit = source.AdditionalForceUnit.ToDomain(),
            AdditionalInertiaUnit = source.AdditionalInertiaUnit.ToDomain(),
            AdditionalMassUnit = source.AdditionalMassUnit.ToDomain(),
            AdditionalTorqueUnit = source.AdditionalTorqueUnit.ToDomain(),
            ConstantTimeUnit = source.ConstantTimeUnit.ToDomain(),
            CumulatedTimeUnit = source.CumulatedTimeUnit.ToDomain(),
            DecelerationTimeUnit = source.DecelerationTimeUnit.ToDomain(),
            DecelerationUnit = source.DecelerationUnit.ToDomain(),
            DistanceUnit = source.DistanceUnit.ToDomain(),
            DurationUnit = source.DurationUnit.ToDomain(),
            JerkUnit = source.JerkUnit.ToDomain(),
            MaxVelocityUnit = source.MaxVelocityUnit.ToDomain(),
            PauseTimeUnit = source.PauseTimeUnit.ToDomain(),
            PolarAngleUnit = source.PolarAngleUnit.ToDomain(),
            PolarDistanceUnit = source.PolarDistanceUnit.ToDomain(),
            PositionUnit = source.PositionUnit.ToDomain(),
            RoundingTimeUnit = source.RoundingTimeUnit.ToDomain()
        };
    }

    /// <summary>
    /// This is the inverse of the table units mapping above. It converts the same twenty members
    /// with their ToPersisted overloads.
    /// </summary>
    public static PersistedMotionProfileTableUnits ToPersisted(this DomainModel.MotionProfile.MotionProfileTableUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new() {
            AccelerationTimeUnit = source.AccelerationTimeUnit.ToPersisted(),
            AccelerationUnit = source.AccelerationUnit.ToPersisted(),
            AdditionalAngleUnit = source.AdditionalAngleUnit.ToPersisted(),
            AdditionalForceUnit = source.AdditionalForceUnit.ToPersisted(),
            AdditionalInertiaUnit = source.AdditionalInertiaUnit.ToPersisted(),
            AdditionalMassUnit = source.AdditionalMassUnit.ToPersisted(),
            AdditionalTorqueUnit = source.AdditionalTorqueUnit.ToPersisted(),
            ConstantTimeUnit = source.ConstantTimeUnit.ToPersisted(),
            CumulatedTimeUnit = source.CumulatedTimeUnit.ToPersisted(),
            DecelerationTimeUnit = source.DecelerationTimeUnit.ToPersisted(),
            DecelerationUnit = source.DecelerationUnit.ToPersisted(),
            DistanceUnit = source.DistanceUnit.ToPersisted(),
            DurationUnit = source.DurationUnit.ToPersisted(),
            JerkUnit = source.JerkUnit.ToPersisted(),
            MaxVelocityUnit = source.MaxVelocityUnit.ToPersisted(),
            PauseTimeUnit = source.PauseTimeUnit.ToPersisted(),
            PolarAngleUnit = source.PolarAngleUnit.ToPersisted(),
            PolarDistanceUnit = source.PolarDistanceUnit.ToPersisted(),
            PositionUnit = source.PositionUnit.ToPersisted(),
            RoundingTimeUnit = source.RoundingTimeUnit.ToPersisted()
        };
    }
}
