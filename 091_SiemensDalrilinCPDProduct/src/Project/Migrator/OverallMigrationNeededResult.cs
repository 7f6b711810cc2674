using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    /// <summary>
    /// Result object for the the <see cref="VersionMigrationNeededResult.NeedsMigration" /> which collects all involved migrators with their answers for more transparent checks.
    /// </summary>
    public class OverallMigrationNeededResult
    {
        /// <summary>
        /// Gets a value indicating whether a migration is needed.
        /// It's true when at least one of the associated results indicates a migration is needed.
        /// </summary>
        public bool MigrationNeeded =>
            VersionMigrationNeededResults?.Any(m => m.NeedsMigration) == true;

        /// <summary>
        /// Gets or sets a list of version migration results, which can be associated with the Migration.
        /// </summary>
        public IReadOnlyList<VersionMigrationNeededResult> VersionMigrationNeededResults { get; set; } = new List<VersionMigrationNeededResult>();
    }
}
