/*
 * Internal keys for three DCLinkPower entries, covering the continuous and maximum power factors
 * and a calculation value, with no other members.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects
{
    internal static class DcLinkGraphPropertyNames
    {
        public const string DCLinkPowerContinuousPowerFactor = "DCLinkPowerContinuousPowerFactor";

        public const string DCLinkPowerMaxPowerFactor = "DCLinkPowerMaxPowerFactor";

        public const string DCLinkPowerCalculationValue = "DCLinkPowerCalculationValue";
    }
}
