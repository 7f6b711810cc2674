/*
 * Converts a load-cycle and load-characteristic model between its persisted data classes and its
 * domain objects, in both directions, with one extension-method pair per type. Composite types are
 * mapped by calling the overloads for their parts: a cycle goes through its load, a load through
 * its segments and significances, and a characteristic through its additional points. Physical
 * quantities and units go to LoadPersistenceMapper, and enum fields to its ConvertEnum helper, so
 * this class copies plain values and routes nested objects. The methods keep no state, and every
 * object built is new, so the two models can be changed apart after mapping.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;

public static class LoadCyclePersistenceMapper
{
    public static Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.AdditionalLoadPoint ToDomain(this PersistedAdditionalLoadPoint source)
    {
        // Reference-type sources are checked before any member is read, so a null source raises
        // ArgumentNullException with parameter name "source" instead of a NullReferenceException
        // during the initializer; the same check opens every class-mapping method below.
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.AdditionalLoadPoint
        {
            LoadSpeed = LoadPersistenceMapper.ToDomain(source.LoadSpeed),
            BaseLoadTorque = LoadPersistenceMapper.ToDomain(source.BaseLoadTorque),
            OverloadTorque = LoadPersistenceMapper.ToDomain(source.OverloadTorque),
            BaseLoadPower = LoadPersistenceMapper.ToDomain(source.BaseLoadPower),
            OverloadPower = LoadPersistenceMapper.ToDomain(source.OverloadPower),
            IsValid = source.IsValid,
            Index = source.Index
        };
    }

    /// <summary>
    /// Mirror of the method above: the same five quantities go back through
    /// LoadPersistenceMapper.ToPersisted, and IsValid and Index are copied, so a point saved and
    /// reloaded keeps its index and flag.
    /// </summary>
    public static PersistedAdditionalLoadPoint ToPersisted(this Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.AdditionalLoadPoint source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedAdditionalLoadPoint
        {
            LoadSpeed = LoadPersistenceMapper.ToPersisted(source.LoadSpeed),
            BaseLoadTorque = LoadPersistenceMapper.ToPersisted(source.BaseLoadTorque),
            OverloadTorque = LoadPersistenceMapper.ToPersisted(source.OverloadTorque),
            BaseLoadPower = LoadPersistenceMapper.ToPersisted(source.BaseLoadPower),
            OverloadPower = LoadPersistenceMapper.ToPersisted(source.OverloadPower),
            IsValid = source.IsValid,
            Index = source.Index
        };
    }

    /// <summary>
    /// Enums are value types and cannot be null, so this pair has no null check; the work is done
    /// by ConvertEnum, with the persisted type as source and the domain type as target.
    /// </summary>
    public static InputType ToDomain(this PersistedInputType source)
    {
        return LoadPersistenceMapper.ConvertEnum<PersistedInputType, InputType>(source);
    }

    /// <summary>
    /// Reverse of the conversion above, with the generic arguments swapped; the other enum fields
    /// in this class (characteristic type, pause type) call ConvertEnum inline instead of through a
    /// named pair like this one.
    /// </summary>
    public static PersistedInputType ToPersisted(this InputType source)
    {
        return LoadPersistenceMapper.ConvertEnum<InputType, PersistedInputType>(source);
    }

    /// <summary>
    /// Maps constant-load data. Power, torque and speed are copied as they are, not through
    /// LoadPersistenceMapper, so their persisted and domain types must allow direct assignment.
    /// </summary>
    public static Shared.Load.DomainModel.LoadCycle.DomainObjects.ConstantLoadData ToDomain(this PersistedConstantLoadData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCycle.DomainObjects.ConstantLoadData
        {
            Power = source.Power,
            Torque = source.Torque,
            Speed = source.Speed,
            ConstantLoadInputType = source.ConstantLoadInputType.ToDomain()
        };
    }

    /// <summary>
    /// Mirror of the constant-load mapping: three values are copied and the input type is converted
    /// back through the matching ToPersisted overload.
    /// </summary>
    public static PersistedConstantLoadData ToPersisted(this Shared.Load.DomainModel.LoadCycle.DomainObjects.ConstantLoadData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedConstantLoadData
        {
            Power = source.Power,
            Torque = source.Torque,
            Speed = source.Speed,
            ConstantLoadInputType = source.ConstantLoadInputType.ToPersisted()
        };
    }

    /// <summary>
    /// The four significance values of the constant-load editor are copied one to one; no
    /// conversion is applied, so both classes must declare them with assignable types.
    /// </summary>
    public static Shared.Load.DomainModel.LoadCycle.DomainObjects.ConstantLoadEditorSignificance ToDomain(this PersistedConstantLoadEditorSignificance source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCycle.DomainObjects.ConstantLoadEditorSignificance
        {
            AdditionalInertiaSignificance = source.AdditionalInertiaSignificance,
            SpeedSignificance = source.SpeedSignificance,
            TorqueSignificance = source.TorqueSignificance,
            PowerSignificance = source.PowerSignificance
        };
    }

    public static PersistedConstantLoadEditorSignificance ToPersisted(this Shared.Load.DomainModel.LoadCycle.DomainObjects.ConstantLoadEditorSignificance source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedConstantLoadEditorSignificance
        {
            AdditionalInertiaSignificance = source.AdditionalInertiaSignificance,
            SpeedSignificance = source.SpeedSignificance,
            TorqueSignificance = source.TorqueSignificance,
            PowerSignificance = source.PowerSignificance
        };
    }

    public static Shared.Load.DomainModel.LoadCycle.DomainObjects.ConstantLoadEditorUnits ToDomain(this PersistedConstantLoadEditorUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCycle.DomainObjects.ConstantLoadEditorUnits
        {
            PowerUnit = LoadPersistenceMapper.ToDomain(source.PowerUnit),
            TorqueUnit = LoadPersistenceMapper.ToDomain(source.TorqueUnit),
            SpeedUnit = LoadPersistenceMapper.ToDomain(source.SpeedUnit),
            AdditionalInertiaUnit = LoadPersistenceMapper.ToDomain(source.AdditionalInertiaUnit)
        };
    }

    /// <summary>
    /// Converts the same four unit settings back through LoadPersistenceMapper.ToPersisted; a unit
    /// added to the editor needs a line here and in the method above.
    /// </summary>
    public static PersistedConstantLoadEditorUnits ToPersisted(this Shared.Load.DomainModel.LoadCycle.DomainObjects.ConstantLoadEditorUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedConstantLoadEditorUnits
        {
            PowerUnit = LoadPersistenceMapper.ToPersisted(source.PowerUnit),
            TorqueUnit = LoadPersistenceMapper.ToPersisted(source.TorqueUnit),
            SpeedUnit = LoadPersistenceMapper.ToPersisted(source.SpeedUnit),
            AdditionalInertiaUnit = LoadPersistenceMapper.ToPersisted(source.AdditionalInertiaUnit)
        };
    }

    /// <summary>
    /// Gear data is a flat copy of thirteen members: the index, then start and end values for
    /// speed, acceleration, torque, static torque, gravity effect and friction effect, with no unit
    /// or enum conversion.
    /// </summary>
    public static Shared.Common.DomainModel.Commons.Load.GearData ToDomain(this PersistedGearData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Common.DomainModel.Commons.Load.GearData
        {
            Index = source.Index,
            StartSpeed = source.StartSpeed,
            EndSpeed = source.EndSpeed,
            StartAcceleration = source.StartAcceleration,
            EndAcceleration = source.EndAcceleration,
            StartTorque = source.StartTorque,
            StartTorqueStatic = source.StartTorqueStatic,
            EndTorque = source.EndTorque,
            EndTorqueStatic = source.EndTorqueStatic,
            StartEffectGravity = source.StartEffectGravity,
            EndEffectGravity = source.EndEffectGravity,
            StartEffectFriction = source.StartEffectFriction,
            EndEffectFriction = source.EndEffectFriction
        };
    }

    /// <summary>
    /// Mirror of the gear-data copy. Index is carried across, so gears keep their numbering through
    /// a save and reload.
    /// </summary>
    public static PersistedGearData ToPersisted(this Shared.Common.DomainModel.Commons.Load.GearData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedGearData
        {
            Index = source.Index,
            StartSpeed = source.StartSpeed,
            EndSpeed = source.EndSpeed,
            StartAcceleration = source.StartAcceleration,
            EndAcceleration = source.EndAcceleration,
            StartTorque = source.StartTorque,
            StartTorqueStatic = source.StartTorqueStatic,
            EndTorque = source.EndTorque,
            EndTorqueStatic = source.EndTorqueStatic,
            StartEffectGravity = source.StartEffectGravity,
            EndEffectGravity = source.EndEffectGravity,
            StartEffectFriction = source.StartEffectFriction,
            EndEffectFriction = source.EndEffectFriction
        };
    }

    /// <summary>
    /// Maps a whole load, which is where nesting starts: name, inertia, friction and brake flag are
    /// copied, while both lists are rebuilt element by element.
    /// </summary>
    public static Shared.Load.DomainModel.LoadCycle.DomainObjects.Load ToDomain(this PersistedLoad source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCycle.DomainObjects.Load
        {
            LoadName = source.LoadName,
            LoadSegments = source.LoadSegments.ConvertAll(segment => segment.ToDomain()),
            Significances = source.Significances.ConvertAll(significance => significance.ToDomain()),
            AdditionalInertiaMotorSide = source.AdditionalInertiaMotorSide,
            FrictionInBreak = source.FrictionInBreak,
            HasBrakeOn = source.HasBrakeOn
        };
    }

    /// <summary>
    /// Reverse of the load mapping: segments and significances are rebuilt as persisted lists in
    /// the same order, and the scalar members are copied back.
    /// </summary>
    public static PersistedLoad ToPersisted(this Shared.Load.DomainModel.LoadCycle.DomainObjects.Load source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedLoad
        {
            LoadName = source.LoadName,
            LoadSegments = source.LoadSegments.ConvertAll(segment => segment.ToPersisted()),
            Significances = source.Significances.ConvertAll(significance => significance.ToPersisted()),
            AdditionalInertiaMotorSide = source.AdditionalInertiaMotorSide,
            FrictionInBreak = source.FrictionInBreak,
            HasBrakeOn = source.HasBrakeOn
        };
    }

    /// <summary>
    /// Maps load-characteristic data. The speed, torque and power members go through
    /// LoadPersistenceMapper, the input type through the enum extension, the characteristic type
    /// through ConvertEnum, and the two flags are copied.
    /// </summary>
    public static Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.LoadCharacteristicData ToDomain(this PersistedLoadCharacteristicData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        // The domain side holds its points in an AdditionalLoadPointList, not a plain list, so the
        // list is created first with the persisted point count and filled in the next step.
        var additionalLoadPoints = new Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.AdditionalLoadPointList(source.AdditionalLoadPoints.Count);

        // For example, three persisted points give a constructor argument of 3, and ConvertAll
        // turns them, in order, into three domain points, each with its own Index copied, before
        // they are handed to AddRange.
        additionalLoadPoints.AddRange(source.AdditionalLoadPoints.ConvertAll(point => point.ToDomain()));

        // The list built above is assigned as a finished object, so the initializer only collects
        // the results of per-member conversions.
        return new Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.LoadCharacteristicData
        {
            MinLoadSpeed = LoadPersistenceMapper.ToDomain(source.MinLoadSpeed),
            CornerLoadSpeed = LoadPersistenceMapper.ToDomain(source.CornerLoadSpeed),
            MaxLoadSpeed = LoadPersistenceMapper.ToDomain(source.MaxLoadSpeed),
            BaseLoadTorque = LoadPersistenceMapper.ToDomain(source.BaseLoadTorque),
            OverloadTorqueAtCornerLoadSpeed = LoadPersistenceMapper.ToDomain(source.OverloadTorqueAtCornerLoadSpeed),
            OverloadTorqueAtMaxLoadSpeed = LoadPersistenceMapper.ToDomain(source.OverloadTorqueAtMaxLoadSpeed),
            OverloadPowerAtCornerLoadSpeed = LoadPersistenceMapper.ToDomain(source.OverloadPowerAtCornerLoadSpeed),
            OverloadPowerAtMaxLoadSpeed = LoadPersistenceMapper.ToDomain(source.OverloadPowerAtMaxLoadSpeed),
            AdditionalLoadPoints = additionalLoadPoints,
            LoadCharacteristicInputType = source.LoadCharacteristicInputType.ToDomain(),
            BaseLoadPower = LoadPersistenceMapper.ToDomain(source.BaseLoadPower),
            IsValid = source.IsValid,
            CharacteristicType = LoadPersistenceMapper.ConvertEnum<PersistedCharacteristicType, CharacteristicType>(source.CharacteristicType),
            IsSimpleSelection = source.IsSimpleSelection
        };
    }

    /// <summary>
    /// Reverse of the characteristic mapping; here the points are converted straight into the
    /// persisted list with ConvertAll, with no wrapper type, and the characteristic type goes
    /// through ConvertEnum with its generic arguments swapped.
    /// </summary>
    public static PersistedLoadCharacteristicData ToPersisted(this Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.LoadCharacteristicData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedLoadCharacteristicData
        {
            MinLoadSpeed = LoadPersistenceMapper.ToPersisted(source.MinLoadSpeed),
            CornerLoadSpeed = LoadPersistenceMapper.ToPersisted(source.CornerLoadSpeed),
            MaxLoadSpeed = LoadPersistenceMapper.ToPersisted(source.MaxLoadSpeed),
            BaseLoadTorque = LoadPersistenceMapper.ToPersisted(source.BaseLoadTorque),
            OverloadTorqueAtCornerLoadSpeed = LoadPersistenceMapper.ToPersisted(source.OverloadTorqueAtCornerLoadSpeed),
            OverloadTorqueAtMaxLoadSpeed = LoadPersistenceMapper.ToPersisted(source.OverloadTorqueAtMaxLoadSpeed),
            OverloadPowerAtCornerLoadSpeed = LoadPersistenceMapper.ToPersisted(source.OverloadPowerAtCornerLoadSpeed),
            OverloadPowerAtMaxLoadSpeed = LoadPersistenceMapper.ToPersisted(source.OverloadPowerAtMaxLoadSpeed),
            AdditionalLoadPoints = source.AdditionalLoadPoints.ConvertAll(point => point.ToPersisted()),
            LoadCharacteristicInputType = source.LoadCharacteristicInputType.ToPersisted(),
            BaseLoadPower = LoadPersistenceMapper.ToPersisted(source.BaseLoadPower),
            IsValid = source.IsValid,
            CharacteristicType = LoadPersistenceMapper.ConvertEnum<CharacteristicType, PersistedCharacteristicType>(source.CharacteristicType),
            IsSimpleSelection = source.IsSimpleSelection
        };
    }

    public static Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.LoadCharacteristicEditorUnits ToDomain(this PersistedLoadCharacteristicEditorUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.LoadCharacteristicEditorUnits
        {
            MinLoadSpeedUnit = LoadPersistenceMapper.ToDomain(source.MinLoadSpeedUnit),
            CornerLoadSpeedUnit = LoadPersistenceMapper.ToDomain(source.CornerLoadSpeedUnit),
            MaxLoadSpeedUnit = LoadPersistenceMapper.ToDomain(source.MaxLoadSpeedUnit),
            BaseLoadTorqueUnit = LoadPersistenceMapper.ToDomain(source.BaseLoadTorqueUnit),
            BaseLoadPowerUnit = LoadPersistenceMapper.ToDomain(source.BaseLoadPowerUnit),
            OverloadTorqueAtCornerLoadSpeedUnit = LoadPersistenceMapper.ToDomain(source.OverloadTorqueAtCornerLoadSpeedUnit),
            OverloadTorqueAtMaxLoadSpeedUnit = LoadPersistenceMapper.ToDomain(source.OverloadTorqueAtMaxLoadSpeedUnit),
            OverloadPowerAtCornerLoadSpeedUnit = LoadPersistenceMapper.ToDomain(source.OverloadPowerAtCornerLoadSpeedUnit),
            OverloadPowerAtMaxLoadSpeedUnit = LoadPersistenceMapper.ToDomain(source.OverloadPowerAtMaxLoadSpeedUnit),
            FurtherLoadPointsBaseTorqueUnit = LoadPersistenceMapper.ToDomain(source.FurtherLoadPointsBaseTorqueUnit),
            FurtherLoadPointsBasePowerUnit = LoadPersistenceMapper.ToDomain(source.FurtherLoadPointsBasePowerUnit),
            FurtherLoadPointsOverloadPowerUnit = LoadPersistenceMapper.ToDomain(source.FurtherLoadPointsOverloadPowerUnit),
            FurtherLoadPointsOverloadTorqueUnit = LoadPersistenceMapper.ToDomain(source.FurtherLoadPointsOverloadTorqueUnit),
            FurtherLoadPointsLoadSpeedUnit = LoadPersistenceMapper.ToDomain(source.FurtherLoadPointsLoadSpeedUnit),
        };
    }

    /// <summary>
    /// Mirror of the unit mapping above, one LoadPersistenceMapper.ToPersisted call per member, in
    /// the same order.
    /// </summary>
    public static PersistedLoadCharacteristicEditorUnits ToPersisted(this Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.LoadCharacteristicEditorUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedLoadCharacteristicEditorUnits
        {
            MinLoadSpeedUnit = LoadPersistenceMapper.ToPersisted(source.MinLoadSpeedUnit),
            CornerLoadSpeedUnit = LoadPersistenceMapper.ToPersisted(source.CornerLoadSpeedUnit),
            MaxLoadSpeedUnit = LoadPersistenceMapper.ToPersisted(source.MaxLoadSpeedUnit),
            BaseLoadTorqueUnit = LoadPersistenceMapper.ToPersisted(source.BaseLoadTorqueUnit),
            BaseLoadPowerUnit = LoadPersistenceMapper.ToPersisted(source.BaseLoadPowerUnit),
            OverloadTorqueAtCornerLoadSpeedUnit = LoadPersistenceMapper.ToPersisted(source.OverloadTorqueAtCornerLoadSpeedUnit),
            OverloadTorqueAtMaxLoadSpeedUnit = LoadPersistenceMapper.ToPersisted(source.OverloadTorqueAtMaxLoadSpeedUnit),
            OverloadPowerAtCornerLoadSpeedUnit = LoadPersistenceMapper.ToPersisted(source.OverloadPowerAtCornerLoadSpeedUnit),
            OverloadPowerAtMaxLoadSpeedUnit = LoadPersistenceMapper.ToPersisted(source.OverloadPowerAtMaxLoadSpeedUnit),
            FurtherLoadPointsBaseTorqueUnit = LoadPersistenceMapper.ToPersisted(source.FurtherLoadPointsBaseTorqueUnit),
            FurtherLoadPointsBasePowerUnit = LoadPersistenceMapper.ToPersisted(source.FurtherLoadPointsBasePowerUnit),
            FurtherLoadPointsOverloadPowerUnit = LoadPersistenceMapper.ToPersisted(source.FurtherLoadPointsOverloadPowerUnit),
            FurtherLoadPointsOverloadTorqueUnit = LoadPersistenceMapper.ToPersisted(source.FurtherLoadPointsOverloadTorqueUnit),
            FurtherLoadPointsLoadSpeedUnit = LoadPersistenceMapper.ToPersisted(source.FurtherLoadPointsLoadSpeedUnit),
        };
    }

    /// <summary>
    /// A load cycle wraps a single load, so this method only passes the conversion on to the load
    /// overload above.
    /// </summary>
    public static Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleData ToDomain(this PersistedLoadCycleData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleData
        {
            Load = source.Load.ToDomain()
        };
    }

    /// <summary>
    /// Reverse of the cycle mapping: the domain load is converted by the load overload, which
    /// applies the same null check.
    /// </summary>
    public static PersistedLoadCycleData ToPersisted(this Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedLoadCycleData
        {
            Load = source.Load.ToPersisted()
        };
    }

    /// <summary>
    /// Both editor limits, acceleration and speed, are plain copies with no unit conversion; their
    /// units travel separately in the table-unit mapping further down.
    /// </summary>
    public static Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorMaxLimits ToDomain(this PersistedLoadCycleEditorMaxLimits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorMaxLimits
        {
            AccelerationLimit = source.AccelerationLimit,
            SpeedLimit = source.SpeedLimit
        };
    }

    /// <summary>
    /// Reverse copy of the two editor limits.
    /// </summary>
    public static PersistedLoadCycleEditorMaxLimits ToPersisted(this Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorMaxLimits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedLoadCycleEditorMaxLimits
        {
            AccelerationLimit = source.AccelerationLimit,
            SpeedLimit = source.SpeedLimit
        };
    }

    /// <summary>
    /// Maps the significance of one editor segment: seven values, one per segment column, copied
    /// one to one.
    /// </summary>
    public static Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorSegmentSignificance ToDomain(this PersistedLoadCycleEditorSegmentSignificance source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorSegmentSignificance
        {
            DurationSignificance = source.DurationSignificance,
            EndSpeedSignificance = source.EndSpeedSignificance,
            StartTorqueSignificance = source.StartTorqueSignificance,
            EndTorqueSignificance = source.EndTorqueSignificance,
            StartAccelerationSignificance = source.StartAccelerationSignificance,
            EndAccelerationSignificance = source.EndAccelerationSignificance,
            MassInertiaSignificance = source.MassInertiaSignificance
        };
    }

    /// <summary>
    /// Mirror of the segment significance copy. The standalone Significances type at the end of
    /// this class has the same seven members, but each type is mapped by its own pair.
    /// </summary>
    public static PersistedLoadCycleEditorSegmentSignificance ToPersisted(this Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorSegmentSignificance source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedLoadCycleEditorSegmentSignificance
        {
            DurationSignificance = source.DurationSignificance,
            EndSpeedSignificance = source.EndSpeedSignificance,
            StartTorqueSignificance = source.StartTorqueSignificance,
            EndTorqueSignificance = source.EndTorqueSignificance,
            StartAccelerationSignificance = source.StartAccelerationSignificance,
            EndAccelerationSignificance = source.EndAccelerationSignificance,
            MassInertiaSignificance = source.MassInertiaSignificance
        };
    }

    /// <summary>
    /// Maps editor-wide significances: three scalar values are copied and the per-segment entries
    /// are rebuilt.
    /// </summary>
    public static Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorSignificance ToDomain(this PersistedLoadCycleEditorSignificance source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorSignificance
        {
            AdditionalInertiaSignificance = source.AdditionalInertiaSignificance,
            AccelerationLimitSignificance = source.AccelerationLimitSignificance,
            SpeedLimitSignificance = source.SpeedLimitSignificance,
            SectionSignificance = source.SectionSignificance.ConvertAll(segment => segment.ToDomain())
        };
    }

    /// <summary>
    /// Reverse of the editor significance mapping; the per-segment list is rebuilt with ToPersisted
    /// so it keeps the order of the segments it belongs to.
    /// </summary>
    public static PersistedLoadCycleEditorSignificance ToPersisted(this Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorSignificance source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedLoadCycleEditorSignificance
        {
            AdditionalInertiaSignificance = source.AdditionalInertiaSignificance,
            AccelerationLimitSignificance = source.AccelerationLimitSignificance,
            SpeedLimitSignificance = source.SpeedLimitSignificance,
            SectionSignificance = source.SectionSignificance.ConvertAll(segment => segment.ToPersisted())
        };
    }

    public static Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorTableUnits ToDomain(this PersistedLoadCycleEditorTableUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorTableUnits
        {
            DurationUnit = LoadPersistenceMapper.ToDomain(source.DurationUnit),
            EndSpeedUnit = LoadPersistenceMapper.ToDomain(source.EndSpeedUnit),
            StartTorqueUnit = LoadPersistenceMapper.ToDomain(source.StartTorqueUnit),
            EndTorqueUnit = LoadPersistenceMapper.ToDomain(source.EndTorqueUnit),
            StartAccelerationUnit = LoadPersistenceMapper.ToDomain(source.StartAccelerationUnit),
            EndAccelerationUnit = LoadPersistenceMapper.ToDomain(source.EndAccelerationUnit),
            MassInertiaUnit = LoadPersistenceMapper.ToDomain(source.MassInertiaUnit),
            AdditionalInertiaUnit = LoadPersistenceMapper.ToDomain(source.AdditionalInertiaUnit),
            AccelerationLimitUnit = LoadPersistenceMapper.ToDomain(source.AccelerationLimitUnit),
            SpeedLimitUnit = LoadPersistenceMapper.ToDomain(source.SpeedLimitUnit)
        };
    }

    /// <summary>
    /// Mirror of the table-unit mapping, converting the same ten members back through
    /// LoadPersistenceMapper.ToPersisted.
    /// </summary>
    public static PersistedLoadCycleEditorTableUnits ToPersisted(this Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleEditorTableUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedLoadCycleEditorTableUnits
        {
            DurationUnit = LoadPersistenceMapper.ToPersisted(source.DurationUnit),
            EndSpeedUnit = LoadPersistenceMapper.ToPersisted(source.EndSpeedUnit),
            StartTorqueUnit = LoadPersistenceMapper.ToPersisted(source.StartTorqueUnit),
            EndTorqueUnit = LoadPersistenceMapper.ToPersisted(source.EndTorqueUnit),
            StartAccelerationUnit = LoadPersistenceMapper.ToPersisted(source.StartAccelerationUnit),
            EndAccelerationUnit = LoadPersistenceMapper.ToPersisted(source.EndAccelerationUnit),
            MassInertiaUnit = LoadPersistenceMapper.ToPersisted(source.MassInertiaUnit),
            AdditionalInertiaUnit = LoadPersistenceMapper.ToPersisted(source.AdditionalInertiaUnit),
            AccelerationLimitUnit = LoadPersistenceMapper.ToPersisted(source.AccelerationLimitUnit),
            SpeedLimitUnit = LoadPersistenceMapper.ToPersisted(source.SpeedLimitUnit)
        };
    }

    /// <summary>
    /// Maps one load segment, the element of a load's segment list. Its members are copied, except
    /// PauseType, which is the only member that is converted.
    /// </summary>
    public static Shared.Common.DomainModel.Commons.Load.LoadSegment ToDomain(this PersistedLoadSegment source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Common.DomainModel.Commons.Load.LoadSegment
        {
            Duration = source.Duration,
            StartSpeed = source.StartSpeed,
            EndSpeed = source.EndSpeed,
            StartEffect = source.StartEffect,
            EndEffect = source.EndEffect,
            StartEffectStatic = source.StartEffectStatic,
            EndEffectStatic = source.EndEffectStatic,
            Brake = source.Brake,
            PauseType = LoadPersistenceMapper.ConvertEnum<PersistedPauseType, PauseType>(source.PauseType),
            MaxInertia = source.MaxInertia,
            StartAcceleration = source.StartAcceleration,
            EndAcceleration = source.EndAcceleration,
            AccelRun = source.AccelRun
        };
    }

    /// <summary>
    /// Reverse of the segment mapping; PauseType goes through ConvertEnum with the generic
    /// arguments swapped, and the other twelve members are copied back.
    /// </summary>
    public static PersistedLoadSegment ToPersisted(this Shared.Common.DomainModel.Commons.Load.LoadSegment source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedLoadSegment
        {
            Duration = source.Duration,
            StartSpeed = source.StartSpeed,
            EndSpeed = source.EndSpeed,
            StartEffect = source.StartEffect,
            EndEffect = source.EndEffect,
            StartEffectStatic = source.StartEffectStatic,
            EndEffectStatic = source.EndEffectStatic,
            Brake = source.Brake,
            PauseType = LoadPersistenceMapper.ConvertEnum<PauseType, PersistedPauseType>(source.PauseType),
            MaxInertia = source.MaxInertia,
            StartAcceleration = source.StartAcceleration,
            EndAcceleration = source.EndAcceleration,
            AccelRun = source.AccelRun
        };
    }

    /// <summary>
    /// Maps the seven per-segment significance values held in a load's Significances list; each one
    /// is copied as it is.
    /// </summary>
    public static Shared.Load.DomainModel.LoadCycle.DomainObjects.Significances ToDomain(this PersistedSignificances source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.LoadCycle.DomainObjects.Significances
        {
            DurationSignificance = source.DurationSignificance,
            EndSpeedSignificance = source.EndSpeedSignificance,
            StartTorqueSignificance = source.StartTorqueSignificance,
            EndTorqueSignificance = source.EndTorqueSignificance,
            StartAccelerationSignificance = source.StartAccelerationSignificance,
            EndAccelerationSignificance = source.EndAccelerationSignificance,
            MassInertiaSignificance = source.MassInertiaSignificance
        };
    }

    /// <summary>
    /// Mirror of the significance copy, used by the load mapping when it converts the Significances
    /// list back element by element.
    /// </summary>
    public static PersistedSignificances ToPersisted(this Shared.Load.DomainModel.LoadCycle.DomainObjects.Significances source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedSignificances
        {
            DurationSignificance = source.DurationSignificance,
            EndSpeedSignificance = source.EndSpeedSignificance,
            StartTorqueSignificance = source.StartTorqueSignificance,
            EndTorqueSignificance = source.EndTorqueSignificance,
            StartAccelerationSignificance = source.StartAccelerationSignificance,
            EndAccelerationSignificance = source.EndAccelerationSignificance,
            MassInertiaSignificance = source.MassInertiaSignificance
        };
    }
}
