using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    /// <summary>
    /// Ein Objekt, das potenziell migriert werden könnte.
    /// </summary>
    public class MigrationCandidate
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="MigrationCandidate"/> Klasse.
        /// </summary>
        /// <param name="source">
        /// Das Ausgangsobjekt dieses Candidates.
        /// </param>
        /// <param name="solutionGraph">
        /// Der Solution Graph dieses Candidates.
        /// </param>
        public MigrationCandidate(Identifiable source, ISolutionGraph solutionGraph)
        {
            // Both references are stored as passed in, without null checks, and the private
            // setters keep them fixed after construction.
            Source = source;
            SolutionGraph = solutionGraph;
        }

        /// <summary>
        /// Holt das Ausgangsobjekt dieses Candidates.
        /// </summary>
        public Identifiable Source { get; private set; }

        /// <summary>
        /// Holt den Solution Graph dieses Candidates.
        /// </summary>
        public ISolutionGraph SolutionGraph { get; private set; }
    }
}
