/*
 * Sets V_f, numeric value 2, as the default ControlMethod constant.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_02VersionObjects
{
    public static class ObsoleteConstants
    {
        public const ControlMethod DefaultControlMethod = ControlMethod.V_f;
    }
}
