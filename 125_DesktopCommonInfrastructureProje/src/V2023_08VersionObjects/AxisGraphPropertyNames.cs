/*
 * Two axis keys; PortfolioFcMounting is stored under the shorter text FcMounting.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_08VersionObjects
{
   public static class AxisGraphPropertyNames
    {
        public const string MotorSolution = "MotorSolution";
        public const string PortfolioFcMounting = "FcMounting";
    }
}
