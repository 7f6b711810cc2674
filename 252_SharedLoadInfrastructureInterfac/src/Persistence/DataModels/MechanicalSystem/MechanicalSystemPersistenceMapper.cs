namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;

/// <summary>
/// A property left out of an initializer raises no error. Unless its type marks it required, it
/// keeps its default on the new object, so a member added to a model is lost on save or load until
/// it is mapped in both directions here.
/// </summary>
public static class MechanicalSystemPersistenceMapper
{
    /// <summary>
    /// Copies name, value and significant-digit count one to one. Any member elsewhere in this
    /// class whose static type is PersistedProjectParameterValue is converted through this
    /// overload.
    /// </summary>
    public static Shared.Load.DomainModel.MechanicalSystems.Project.ProjectParameterValue ToDomain(
        this PersistedProjectParameterValue source)
    {
        // Extension methods can be called on a null receiver, so without this guard the
        // initializer would fail with a NullReferenceException instead of an ArgumentNullException
        // naming source.
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.MechanicalSystems.Project.ProjectParameterValue
        {
            Name = source.Name,
            Value = source.Value,
            SigDigit = source.SigDigit
        };
    }

    /// <summary>
    /// Inverse of the method above. Both must copy the same three properties so a saved value
    /// reloads with the same name, value and digit count.
    /// </summary>
    public static PersistedProjectParameterValue ToPersisted(this Shared.Load.DomainModel.MechanicalSystems.Project.ProjectParameterValue source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedProjectParameterValue
        {
            Name = source.Name,
            Value = source.Value,
            SigDigit = source.SigDigit
        };
    }

    public static Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks.ExternalRadialForceData ToDomain(
        this PersistedExternalRadialForceData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        // A null nested member makes its inner converter throw, if that converter uses the same
        // guard as the methods here. The exception then comes from the inner call and names its
        // own source parameter, not the member that was null.
        return new Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks.ExternalRadialForceData
        {
            AdditionalFactor = source.AdditionalFactor.ToDomain(),
            IsAvailable = source.IsAvailable,
            LeverArm = source.LeverArm.ToDomain(),
            PitchDiameter = source.PitchDiameter.ToDomain(),
            TransmissionAngle = source.TransmissionAngle.ToDomain()
        };
    }

    /// <summary>
    /// Inverse of the method above, mapping the same five members. Keep the two member lists
    /// identical whenever either model type changes.
    /// </summary>
    public static PersistedExternalRadialForceData ToPersisted(
        this Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks.ExternalRadialForceData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedExternalRadialForceData
        {
            AdditionalFactor = source.AdditionalFactor.ToPersisted(),
            IsAvailable = source.IsAvailable,
            LeverArm = source.LeverArm.ToPersisted(),
            PitchDiameter = source.PitchDiameter.ToPersisted(),
            TransmissionAngle = source.TransmissionAngle.ToPersisted()
        };
    }

    public static
        Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks.ExternalRadialForceUnits
        ToDomain(this PersistedExternalRadialForceUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks.ExternalRadialForceUnits
        {
            LeverArmUnit = source.LeverArmUnit.ToDomain(),
            PitchDiameterUnit = source.PitchDiameterUnit.ToDomain(),
            TransmissionAngleUnit = source.TransmissionAngleUnit.ToDomain(),
            MaxTorqueUnit = source.MaxTorqueUnit.ToDomain(),
            RadialForceUnit = source.RadialForceUnit.ToDomain()
        };
    }

    /// <summary>
    /// Inverse of the unit mapping above, using the same five members in the same order.
    /// </summary>
    public static PersistedExternalRadialForceUnits
        ToPersisted(this Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks.ExternalRadialForceUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedExternalRadialForceUnits
        {
            LeverArmUnit = source.LeverArmUnit.ToPersisted(),
            PitchDiameterUnit = source.PitchDiameterUnit.ToPersisted(),
            TransmissionAngleUnit = source.TransmissionAngleUnit.ToPersisted(),
            MaxTorqueUnit = source.MaxTorqueUnit.ToPersisted(),
            RadialForceUnit = source.RadialForceUnit.ToPersisted()
        };
    }

    /// <summary>
    /// The widest pair in this class, with sixteen members: fourteen nested values or enums, the
    /// plain Name string and two enum fields.
    /// </summary>
    public static
        Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor.ObjectData
        ToDomain(this PersistedObjectData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        // The two enum members use ConvertEnum with the source enum as the first type argument and
        // the target enum as the second. How values correspond between the enums is decided inside
        // ConvertEnum, not here.
        return new Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor.ObjectData
        {
            Angle = source.Angle.ToDomain(),
            CalculationMethod = source.CalculationMethod.ConvertEnum<PersistedInertiaCalculationMethod, Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor.InertiaCalculationMethod>(),
            Density = source.Density.ToDomain(),
            Geometry = source.Geometry.ConvertEnum<PersistedObjectType, Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor.ObjectType>(),
            Height = source.Height.ToDomain(),
            InnerRadius = source.InnerRadius.ToDomain(),
            Length = source.Length.ToDomain(),
            Mass = source.Mass.ToDomain(),
            MassOfMissing = source.MassOfMissing.ToDomain(),
            Name = source.Name,
            OuterRadius = source.OuterRadius.ToDomain(),
            OwnInertia = source.OwnInertia.ToDomain(),
            ParalellInertia = source.ParalellInertia.ToDomain(),
            Radius = source.Radius.ToDomain(),
            SumInertia = source.SumInertia.ToDomain(),
            Width = source.Width.ToDomain()
        };
    }

    /// <summary>
    /// Inverse of the method above, with the ConvertEnum type arguments swapped. Name is assigned
    /// by reference, and because strings are immutable the persisted and domain objects can share
    /// it without affecting each other.
    /// </summary>
    public static PersistedObjectData
        ToPersisted(this Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor.ObjectData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedObjectData
        {
            Angle = source.Angle.ToPersisted(),
            CalculationMethod = source.CalculationMethod.ConvertEnum<Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor.InertiaCalculationMethod, PersistedInertiaCalculationMethod>(),
            Density = source.Density.ToPersisted(),
            Geometry = source.Geometry.ConvertEnum<Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor.ObjectType, PersistedObjectType>(),
            Height = source.Height.ToPersisted(),
            InnerRadius = source.InnerRadius.ToPersisted(),
            Length = source.Length.ToPersisted(),
            Mass = source.Mass.ToPersisted(),
            MassOfMissing = source.MassOfMissing.ToPersisted(),
            Name = source.Name,
            OuterRadius = source.OuterRadius.ToPersisted(),
            OwnInertia = source.OwnInertia.ToPersisted(),
            ParalellInertia = source.ParalellInertia.ToPersisted(),
            Radius = source.Radius.ToPersisted(),
            SumInertia = source.SumInertia.ToPersisted(),
            Width = source.Width.ToPersisted()
        };
    }

    /// <summary>
    /// Maps a smaller shape than ObjectData: a geometry from the separate InertiaObjectType enum
    /// plus seven nested values. It has no angle, density, height, name, radius, calculation
    /// method, parallel or summed inertia.
    /// </summary>
    public static
        Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor.GeneralInertiaData
        ToDomain(this PersistedGeneralInertiaData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        // Geometry is the only member that is not a nested value; its type arguments run
        // persisted-to-domain here and are reversed in ToPersisted.
        return new Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor.GeneralInertiaData
        {
            Geometry = source.Geometry.ConvertEnum<PersistedInertiaObjectType, Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor.InertiaObjectType>(),
            InnerRadius = source.InnerRadius.ToDomain(),
            Length = source.Length.ToDomain(),
            Mass = source.Mass.ToDomain(),
            MassOfMissing = source.MassOfMissing.ToDomain(),
            OuterRadius = source.OuterRadius.ToDomain(),
            OwnInertia = source.OwnInertia.ToDomain(),
            Width = source.Width.ToDomain()
        };
    }

    /// <summary>
    /// Inverse of the method above, mapping the same eight members.
    /// </summary>
    public static PersistedGeneralInertiaData
        ToPersisted(this Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor.GeneralInertiaData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedGeneralInertiaData
        {
            Geometry = source.Geometry.ConvertEnum<Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor.InertiaObjectType, PersistedInertiaObjectType>(),
            InnerRadius = source.InnerRadius.ToPersisted(),
            Length = source.Length.ToPersisted(),
            Mass = source.Mass.ToPersisted(),
            MassOfMissing = source.MassOfMissing.ToPersisted(),
            OuterRadius = source.OuterRadius.ToPersisted(),
            OwnInertia = source.OwnInertia.ToPersisted(),
            Width = source.Width.ToPersisted()
        };
    }

    /// <summary>
    /// Maps the thirteen unit identifiers that go with the ObjectData values, each through the
    /// overload for its own static type. The unit for missing mass is named MassMissingUnitId,
    /// while the value it pairs with is MassOfMissing.
    /// </summary>
    public static
        Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectEditorUnits
        ToDomain(this PersistedObjectEditorUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectEditorUnits
        {
            AngleUnitId = source.AngleUnitId.ToDomain(),
            DensityUnitId = source.DensityUnitId.ToDomain(),
            HeightUnitId = source.HeightUnitId.ToDomain(),
            InnerRadiusUnitId = source.InnerRadiusUnitId.ToDomain(),
            LengthUnitId = source.LengthUnitId.ToDomain(),
            MassMissingUnitId = source.MassMissingUnitId.ToDomain(),
            MassUnitId = source.MassUnitId.ToDomain(),
            OuterRadiusUnitId = source.OuterRadiusUnitId.ToDomain(),
            OwnInertiaUnitId = source.OwnInertiaUnitId.ToDomain(),
            ParallelInertiaUnitId = source.ParallelInertiaUnitId.ToDomain(),
            RadiusUnitId = source.RadiusUnitId.ToDomain(),
            SumInertiaUnitId = source.SumInertiaUnitId.ToDomain(),
            WidthUnitId = source.WidthUnitId.ToDomain()
        };
    }

    public static PersistedObjectEditorUnits
        ToPersisted(this Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectEditorUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedObjectEditorUnits
        {
            AngleUnitId = source.AngleUnitId.ToPersisted(),
            DensityUnitId = source.DensityUnitId.ToPersisted(),
            HeightUnitId = source.HeightUnitId.ToPersisted(),
            InnerRadiusUnitId = source.InnerRadiusUnitId.ToPersisted(),
            LengthUnitId = source.LengthUnitId.ToPersisted(),
            MassMissingUnitId = source.MassMissingUnitId.ToPersisted(),
            MassUnitId = source.MassUnitId.ToPersisted(),
            OuterRadiusUnitId = source.OuterRadiusUnitId.ToPersisted(),
            OwnInertiaUnitId = source.OwnInertiaUnitId.ToPersisted(),
            ParallelInertiaUnitId = source.ParallelInertiaUnitId.ToPersisted(),
            RadiusUnitId = source.RadiusUnitId.ToPersisted(),
            SumInertiaUnitId = source.SumInertiaUnitId.ToPersisted(),
            WidthUnitId = source.WidthUnitId.ToPersisted()
        };
    }

    /// <summary>
    /// Maps the seven unit identifiers that go with GeneralInertiaData, the same member names as in
    /// ObjectEditorUnits but fewer of them. This pair has no unit for the geometry enum.
    /// </summary>
    public static
        Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor.GeneralInertiaEditorUnits
        ToDomain(this PersistedGeneralInertiaEditorUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor.GeneralInertiaEditorUnits
        {
            InnerRadiusUnitId = source.InnerRadiusUnitId.ToDomain(),
            LengthUnitId = source.LengthUnitId.ToDomain(),
            MassMissingUnitId = source.MassMissingUnitId.ToDomain(),
            MassUnitId = source.MassUnitId.ToDomain(),
            OuterRadiusUnitId = source.OuterRadiusUnitId.ToDomain(),
            OwnInertiaUnitId = source.OwnInertiaUnitId.ToDomain(),
            WidthUnitId = source.WidthUnitId.ToDomain()
        };
    }

    /// <summary>
    /// Inverse of the method above. It completes the unit pairs, so GeneralInertiaData and its
    /// units can both be saved and reloaded through this class.
    /// </summary>
    public static PersistedGeneralInertiaEditorUnits
        ToPersisted(this Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor.GeneralInertiaEditorUnits source)
    {
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedGeneralInertiaEditorUnits
        {
            InnerRadiusUnitId = source.InnerRadiusUnitId.ToPersisted(),
            LengthUnitId = source.LengthUnitId.ToPersisted(),
            MassMissingUnitId = source.MassMissingUnitId.ToPersisted(),
            MassUnitId = source.MassUnitId.ToPersisted(),
            OuterRadiusUnitId = source.OuterRadiusUnitId.ToPersisted(),
            OwnInertiaUnitId = source.OwnInertiaUnitId.ToPersisted(),
            WidthUnitId = source.WidthUnitId.ToPersisted()
        };
    }
}
