/*
 * Implicit values are MotorOrWallMounted 0, WallMounted 1 and Irrelevant 2.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_12VersionObjects
{
    public enum PortfolioFcMounting
    {
        MotorOrWallMounted,
        WallMounted,
        Irrelevant
    }
}
