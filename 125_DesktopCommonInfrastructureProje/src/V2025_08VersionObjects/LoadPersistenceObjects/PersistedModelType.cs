/*
 * Has the same member names and implicit values, 0 to 3, as ModelType.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    public enum PersistedModelType
    {
        LinearModel,
        RotaryModel,
        Undefined,
        LinearDrivenModel
    }
}
