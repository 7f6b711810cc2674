/*
 * Immutable storage model for linear motor dimensioning specifications, set once through the
 * constructor and exposed through get-only properties.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor.DataModels;

public class PersistedLinearDimSpecs
{
    /// <summary>
    /// The traversing distance and air gap are nullable doubles, so null stands for an unset value;
    /// the two flags are plain booleans and always carry a value.
    /// </summary>
    public PersistedLinearDimSpecs(PersistedCoolingMethodLinear coolingMethod, bool precisionCoolerNeeded, double? maxTraversingDistance, PersistedSecondarySectionConfig secondarySectionConfig, bool heatsinkProfilesNeeded, double? airGap)
    {
        CoolingMethod = coolingMethod;
        PrecisionCoolerNeeded = precisionCoolerNeeded;
        MaxTraversingDistance = maxTraversingDistance;
        SecondarySectionConfig = secondarySectionConfig;
        HeatsinkProfilesNeeded = heatsinkProfilesNeeded;
        AirGap = airGap;
    }

    public PersistedCoolingMethodLinear CoolingMethod { get; }
    public bool PrecisionCoolerNeeded { get; }
    public double? MaxTraversingDistance { get; }
    public PersistedSecondarySectionConfig SecondarySectionConfig { get; }
    public bool HeatsinkProfilesNeeded { get; }
    public double? AirGap { get; }
}
