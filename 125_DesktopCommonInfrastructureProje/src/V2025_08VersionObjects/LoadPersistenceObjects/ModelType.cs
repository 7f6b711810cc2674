/*
 * Undefined is 2, between RotaryModel 1 and LinearDrivenModel 3.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    public enum ModelType
    {
        LinearModel,
        RotaryModel,
        Undefined,
        LinearDrivenModel
    }
}
