/*
 * Collects migration candidates, each pairing a source identifiable with a solution graph, in the
 * order they are added. A candidate can be added ready-made or built from a source and a graph,
 * and all candidates for one source can be dropped at once. The property hands out the list itself
 * typed as IEnumerable, so changing the list while a caller enumerates it throws.
 */
using System.Collections.Generic;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;

public class MigratedSolutionGraphFact : IFact
{
    private readonly List<MigrationCandidate> _migrationCandidates;

    public MigratedSolutionGraphFact()
    {
        _migrationCandidates = new List<MigrationCandidate>();
    }

    /// <summary>
    /// Candidates already added to the new solution graph.
    /// Not in the migration graph!
    /// </summary>
    public IEnumerable<MigrationCandidate> MigrationCandidates => _migrationCandidates;

    public void AddMigrationCandidate(MigrationCandidate migrationCandidate)
    {
        // Duplicates are not checked; the same candidate can be added twice.
        _migrationCandidates.Add(migrationCandidate);
    }

    public void AddMigrationCandidate(Identifiable source, ISolutionGraph solutionGraph)
    {
        _migrationCandidates.Add(new MigrationCandidate(source, solutionGraph));
    }

    public void RemoveMigrationCandidatesForSourceDevice(Identifiable source)
    {
        // Uses the == operator of Identifiable; every matching candidate is removed, and nothing
        // happens if none match.
        _migrationCandidates.RemoveAll(candidate => candidate.Source == source);
    }
}
