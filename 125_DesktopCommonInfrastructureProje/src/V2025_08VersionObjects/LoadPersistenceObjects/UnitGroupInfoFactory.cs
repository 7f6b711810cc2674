

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    /// <summary>
    /// Keeps callers bound to IUnitGroupInfo rather than the concrete UnitGroupInfo type.
    /// </summary>
    public static class UnitGroupInfoFactory
    {
        /// <summary>
        /// create new instance of IUnitGroupInfo
        /// </summary>
        /// <returns>Instance of IUnitGroupInfo</returns>
        public static IUnitGroupInfo MakeUnitGroupInfo()
        {
            // Returns a fresh instance on each call; nothing is shared or cached.
            return new UnitGroupInfo();
        }
    }
}
