using System;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    /// <summary>
    /// Migrator containing the migration for a project
    /// </summary>
    public interface IProjectMigrator
    {
        /// <summary>
        /// Migrates the project
        /// </summary>
        /// <param name="graph">graph to migrate</param>
        /// <param name="objectsToUpdateVersionInfo">the product has to write the new version numbers to those objects so the backend knows that the objects have been changed and need to get saved</param>
        void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo);
        /// <summary>
        /// Checks whether a migration is required for the given graph
        /// </summary>
        /// <param name="graph">the graph to check</param>
        /// <param name="sourceVersion">The version from which we want to start the migration</param>
        /// <returns>Returns whether a migration should be executed</returns>
        VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion);

        /// <summary>
        /// Override in a migrator to be used during the product specific project load migration.
        /// </summary>
        public bool NeedsMigrationDuringProjectLoad => false;
    }
}
