/*
 * Pairs a HallEffectSensorBox key with an enum of the same name, whose implicit values run from
 * None 0 through PrimarySectionTerminalEnd 2.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_05VersionObjects
{
    public static class MotorGraphPropertyNames
    {        
        public const string HallEffectSensorBox = "HallEffectSensorBox";
    }

    public enum HallEffectSensorBox
    {
        None,
        OppositePrimarySectionTerminalEnd,
        PrimarySectionTerminalEnd
    }
}
