/*
 * Writes the linear-motor settings of a SizerMotor as named properties through an
 * IPropertyPersistence. Reading is left to the ReadOnlyLinearMotorPersistence base, which gets the
 * same property store plus the feature toggle state. SetDefaultSettings is the one composite entry
 * point and chains the single-property setters in a fixed order. SetCoolingMethod itself calls the
 * precision-cooler and air-gap setters, so one cooling call writes three properties. Each other
 * setter or delete touches exactly one key.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor.DataModels;
using Siemens.Sizer.Significance;

namespace Shared.Motor.Infrastructure.Persistence.LinearMotor;

internal class LinearMotorPersistence : ReadOnlyLinearMotorPersistence, ILinearMotorPersistence, IReadOnlyLinearMotorPersistence
{
    /// <summary>
    /// Kept here because writing needs the writable store; the same instance is also handed to the
    /// base constructor.
    /// </summary>
    private IPropertyPersistence PropertyPersistence { get; }

    public LinearMotorPersistence(IPropertyPersistence propertyPersistence, IFeatureToggleState featureToggleState)
    : base(propertyPersistence, featureToggleState)
    {
        PropertyPersistence = propertyPersistence;
    }

    public void SetDefaultSettings(SizerMotor sizerMotor, double? maxTraversingDistance)
    {
        SetBaseTypeListSortingCriteria(sizerMotor, PersistedSortingCriteria.RatedForce);
        // Goes through SetCoolingMethod rather than writing the enum alone, so the defaults also
        // reset PrecisionCoolerNeeded to false and AirGap to 0.0009.
        SetCoolingMethod(sizerMotor, PersistedCoolingMethodLinear.SelfCooling, false, 0.0009);
        SetSecondarySectionConfiguration(sizerMotor, PersistedSecondarySectionConfig.Standard);
        SetHeatSinkProfilesNeeded(sizerMotor, false);

        // With no value supplied, any MaxTraversingDistance already stored is left as it is; only
        // DeleteMaxTraversingDistance removes it.
        if (maxTraversingDistance.HasValue)
        {
            SetMaxTraversingDistance(sizerMotor, new SZDouble(maxTraversingDistance.Value));
        }
    }
    
    public void SetBaseTypeListSortingCriteria(SizerMotor sizerMotor, PersistedSortingCriteria sortingCriteria)
    {
        PropertyPersistence.WriteEnum<PersistedSortingCriteria>(sizerMotor, "BaseTypeListSortingCriteria", sortingCriteria);
    }

    public void SetCoolingMethod(SizerMotor sizerMotor, PersistedCoolingMethodLinear coolingMethod, bool precisionCoolerNeeded, double airGap)
    {
        PropertyPersistence.WriteEnum<PersistedCoolingMethodLinear>(sizerMotor, "CoolingMethodLinear", coolingMethod);
        // These two calls follow the enum write, so each cooling change overwrites any AirGap set
        // earlier through SetAirGap.
        SetPrecisionCoolerNeeded(sizerMotor, precisionCoolerNeeded);
        SetAirGap(sizerMotor, new SZDouble(airGap));
    }

    public void SetPrecisionCoolerNeeded(SizerMotor sizerMotor, bool precisionCoolerNeeded)
    {
        PropertyPersistence.WriteBool(sizerMotor, "PrecisionCoolerNeeded", precisionCoolerNeeded);
    }

    public void SetMaxTraversingDistance(SizerMotor sizerMotor, SZDouble? maxTraversingDistance)
    {
        PropertyPersistence.WriteSZDouble(sizerMotor, "MaxTraversingDistance", maxTraversingDistance);
    }

    public void DeleteMaxTraversingDistance(SizerMotor sizerMotor)
    {
        PropertyPersistence.DeleteSZDouble(sizerMotor, "MaxTraversingDistance");
    }

    public void SetSecondarySectionConfiguration(SizerMotor sizerMotor, PersistedSecondarySectionConfig secondarySectionConfiguration)
    {
        PropertyPersistence.WriteEnum<PersistedSecondarySectionConfig>(sizerMotor, "SecondarySectionConfiguration", secondarySectionConfiguration);
    }

    public void SetHeatSinkProfilesNeeded(SizerMotor sizerMotor, bool heatSinkProfilesNeeded)
    {
        PropertyPersistence.WriteBool(sizerMotor, "HeatSinkProfilesNeeded", heatSinkProfilesNeeded);
    }

    public void SetAirGap(SizerMotor sizerMotor, SZDouble? airGap)
    {
        PropertyPersistence.WriteSZDouble(sizerMotor, "AirGap", airGap);
    }

    public void DeleteAirGap(SizerMotor sizerMotor)
    {
        PropertyPersistence.DeleteSZDouble(sizerMotor, "AirGap");
    }
}
