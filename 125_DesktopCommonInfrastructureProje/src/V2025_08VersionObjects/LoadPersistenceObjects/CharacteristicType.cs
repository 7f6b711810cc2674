/*
 * Four torque and power characteristics numbered 0 to 3, with LinearTorque first.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    public enum CharacteristicType
    {
        LinearTorque,
        SquareTorque,
        ConstantTorque,
        ConstantPower
    }
}
