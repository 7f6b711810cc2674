/*
 * Reads a linear motor's stored properties from a SizerMotor through IReadOnlyPropertyPersistence
 * and assembles them into a persisted dimensioning-specification record. The single getters return
 * raw stored values, and the boolean getters turn a missing value into false. The air gap is
 * exposed only while the LinearMotorAirGap feature toggle is on. GetDimensioningSpecifications
 * calls all of these and fills in defaults, so its record never has missing enum or flag fields.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor.DataModels;
using Siemens.Sizer.Significance;

namespace Shared.Motor.Infrastructure.Persistence.LinearMotor;

public class ReadOnlyLinearMotorPersistence(
    IReadOnlyPropertyPersistence readOnlyPropertyPersistence,
    IFeatureToggleState featureToggleState)
    : IReadOnlyLinearMotorPersistence
{
    private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; } = readOnlyPropertyPersistence;

    private IFeatureToggleState FeatureToggleState { get; } = featureToggleState;

    public string? GetSelectedBaseTypeOrderNumberRaw(SizerMotor sizerMotor)
    {
        return this.ReadOnlyPropertyPersistence.ReadString(sizerMotor, "DataIdOrderNumberBaseType");
    }

    public PersistedCoolingMethodLinear? GetCoolingMethod(SizerMotor sizerMotor)
    {
        return this.ReadOnlyPropertyPersistence.ReadEnum<PersistedCoolingMethodLinear>(sizerMotor, "CoolingMethodLinear");
    }

    /// <summary>
    /// A property that was never stored reads as null and becomes false here, so "not set" and
    /// "false" look the same to callers.
    /// </summary>
    public bool GetPrecisionCoolerNeeded(SizerMotor sizerMotor)
    {
        return this.ReadOnlyPropertyPersistence.ReadBool(sizerMotor, "PrecisionCoolerNeeded") ?? default;
    }

    public SZDouble? GetMaxTraversingDistance(SizerMotor sizerMotor)
    {
        return this.ReadOnlyPropertyPersistence.ReadSZDouble(sizerMotor, "MaxTraversingDistance");
    }

    public PersistedSecondarySectionConfig? GetSecondarySectionConfiguration(SizerMotor sizerMotor)
    {
        return this.ReadOnlyPropertyPersistence.ReadEnum<PersistedSecondarySectionConfig>(sizerMotor, "SecondarySectionConfiguration");
    }

    public bool GetHeatSinkProfilesNeeded(SizerMotor sizerMotor)
    {
        return this.ReadOnlyPropertyPersistence.ReadBool(sizerMotor, "HeatSinkProfilesNeeded") ?? default;
    }

    /// <summary>
    /// A null toggle state counts as off. While the toggle is off the result is null even when an
    /// air gap is stored, so GetDimensioningSpecifications reports no air gap.
    /// </summary>
    public SZDouble? GetAirGap(SizerMotor sizerMotor)
    {
        if (this.FeatureToggleState?.LinearMotorAirGap ?? false)
        {
            return this.GetAirGapRaw(sizerMotor);
        }

        return default;
    }

    /// <summary>
    /// Reads without checking the toggle, and is reached only through GetAirGap.
    /// </summary>
    private SZDouble? GetAirGapRaw(SizerMotor sizerMotor)
    {
        return this.ReadOnlyPropertyPersistence.ReadSZDouble(sizerMotor, "AirGap");
    }

    /// <summary>
    /// A missing cooling method defaults to WaterCooling and a missing secondary-section
    /// configuration defaults to the enum's zero value. The distance and the air gap are unwrapped
    /// with ?.Value, so they stay null when absent.
    /// </summary>
    public PersistedLinearDimSpecs GetDimensioningSpecifications(SizerMotor sizerMotor)
    {
        return new(
            this.GetCoolingMethod(sizerMotor) ?? PersistedCoolingMethodLinear.WaterCooling,
            this.GetPrecisionCoolerNeeded(sizerMotor),
            this.GetMaxTraversingDistance(sizerMotor)?.Value,
            this.GetSecondarySectionConfiguration(sizerMotor) ?? default,
            this.GetHeatSinkProfilesNeeded(sizerMotor),
            this.GetAirGap(sizerMotor)?.Value);
    }
}
