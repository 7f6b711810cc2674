namespace Desktop.Common.Infrastructure.ProjectMigration.V2024_09VersionObjects
{
    internal static class CommonGraphPropertyNames
    {
        // This is defined in Portal as GroupsTypeId
        public const string GroupTypeId = "GroupTypeId";    // Which contains g_d225.2 or similar   
    }
}
