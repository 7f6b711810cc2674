/*
 * Internal Motor container name, with the same text as MotorGraphNames.ContainerType4Motor.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2024_10VersionObjects
{
    internal static class MotorGraphContainerNames
    {
        public const string ContainerType4Motor = "Motor";
    }
}
