/*
 * Checks a graph against a source Version for needed migration, asks the user to confirm,
 * migrates, and reacts to graph changes.
 */
using System;

using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator;

public interface IProjectMigrationManager
{
	void Migrate(IGraph graph);

	OverallMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion);

	bool AskUserToConfirmMigration(OverallMigrationNeededResult result);
	void OnGraphChange(IGraph graph, GraphChangeSet changes);
}
