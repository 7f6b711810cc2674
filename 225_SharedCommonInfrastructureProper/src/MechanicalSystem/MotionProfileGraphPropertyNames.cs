/*
 * Graph keys for motion profile data, its last valid copy, units, additional options, electrical
 * braking ramp data and braking environment units, each valued by nameof.
 */
namespace Shared.Common.Infrastructure.PropertyNames.MechanicalSystem;

public static class MotionProfileGraphPropertyNames
{
    public const string MotionProfile = nameof(MotionProfile);
    /// <summary>
    /// Its value is the same as MotionProfileStoragePropertyNames.LastValidMotionProfile, so both
    /// classes name the same key text.
    /// </summary>
    public const string LastValidMotionProfile = nameof(LastValidMotionProfile);
    public const string MotionProfileUnits = nameof(MotionProfileUnits);
    public const string MotionProfileAdditionalOptions = nameof(MotionProfileAdditionalOptions);

    public const string ElectricalBrakingRampData = nameof(ElectricalBrakingRampData);
    public const string MotionProfileBrakingEnvironmentsUnits = nameof(MotionProfileBrakingEnvironmentsUnits);
    public const string MotionProfileModelType = nameof(MotionProfileModelType); // UI.PlugIn must not use Motor.
}
