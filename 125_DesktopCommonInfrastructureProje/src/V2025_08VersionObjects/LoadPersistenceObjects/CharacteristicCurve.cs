/*
 * Implicit values run from BaseLoadCharacteristic 0 through OverloadPoints 3, in declaration
 * order.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    public enum CharacteristicCurve
    {
        BaseLoadCharacteristic, OverloadCharacteristic, BaseLoadPoints, OverloadPoints
    }
}
