/*
 * Implicit values run from None 0 through BLF 5, in declaration order.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_09VersionObjects
{
    public enum LegacyConfigItemType
    {
        None, AIM, VSM10, AIMWithVSM10, IntegratedVSM10, BLF
    }
}
