using System.Collections;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Business.SelectionTool.RulePrototype
{
    /// <summary>
    /// Der Nachfolger des bisherigen <see cref="Rule"/>.<br />
    /// Er prüft und gibt Nachrichten nach einer durchgeführten Regelausführung.<br />
    /// <br />
    /// Nodes in Propagiation und Knoten haben Properties.
    /// Dazu zählen Gerätetyp, Familie, allgemeine Eigenschaften eines Nodes.
    /// <br /><br />
    /// Dazu ist ein SolutionGraph in Zukunft da. Ein SolutionGraph hält solche Knoten also alle bishergen Nodes + alle Properties
    /// Propagations und Nodes haben alle Properties. Dhier gibt es eine Simple Methode die alles tut -> Execute(List<Result> results, SolutionGraph solutionGraph)
    /// <br /><br />
    /// </summary>
    public interface IInvestigatorBase<out T> where T : IMessageBase
    {
        /// <summary>
        /// Verarbeitet die globalen Rule Resultate oder prüft die im SolutionGraph gehaltenen Daten.<br />
        /// In dieser Methode wird entschieden ob Invalid & Warnings erzeugt werden oder nicht.
        /// </summary>
        /// <param name="results">Die Resultate der bisherigen Rule-Ausführung.<br />
        /// Diese sind nach <see cref="Result.Priority"/> sortiert.</param>
        /// <returns>Liste von <see cref="Message"/> Einträgen.</returns>
        IEnumerable<T> Investigate(IReadOnlyResultList results);
    }
}
