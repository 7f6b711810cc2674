/*
 * Internal class with one key, DimensioningSpecifications, whose value matches its identifier.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2024_09VersionObjects
{
    internal static class ConverterGraphPropertyNames
    {
       public const string DimensioningSpecifications = "DimensioningSpecifications";
    }
}
