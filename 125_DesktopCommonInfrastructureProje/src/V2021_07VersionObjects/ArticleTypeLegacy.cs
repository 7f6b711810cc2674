/*
 * Implicit values are UNKNOWN 0, PrimaryProduct 1, AdditionalProduct 2 and AdapterGearBox 3.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_07VersionObjects
{
    public enum ArticleTypeLegacy
    {
        UNKNOWN,
        PrimaryProduct,
        AdditionalProduct,
        AdapterGearBox
    }
}
