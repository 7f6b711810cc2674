/*
 * Motion-profile keys, each value equal to its identifier. MotionProfile is a prefix of four other
 * values, so only exact matching separates them.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

public static class MotionProfileGraphPropertyNames
{
    public const string MotionProfile = "MotionProfile";
    public const string LastValidMotionProfile = "LastValidMotionProfile";
    public const string MotionProfileUnits = "MotionProfileUnits";
    public const string MotionProfileAdditionalOptions = "MotionProfileAdditionalOptions";
    public const string ElectricalBrakingRampData = "ElectricalBrakingRampData";
    public const string MotionProfileBrakingEnvironmentsUnits = "MotionProfileBrakingEnvironmentsUnits";
    public const string MotionProfileModelType = "MotionProfileModelType";
}
