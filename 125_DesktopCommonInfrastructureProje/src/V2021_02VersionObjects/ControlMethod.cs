/*
 * Implicit values follow UNKNOWN 0: SC 1, V_f 2, VC 3, SLVC 4.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_02VersionObjects
{
    public enum ControlMethod
    {
        UNKNOWN = 0,
        SC,
        V_f,
        VC,
        SLVC
    }
}
