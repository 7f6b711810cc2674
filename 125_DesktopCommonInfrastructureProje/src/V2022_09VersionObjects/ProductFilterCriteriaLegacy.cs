namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_09VersionObjects
{
    /// <summary>
    /// Filter key for the number of poles as older projects stored it, including the "ID_" prefix.
    /// </summary>
    public static class ProductFilterCriteriaLegacy
    {
        public const string FilterID_NumberOfPoles = "ID_NumberOfPoles";
    }
}
