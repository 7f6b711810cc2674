using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.RulePrototype
{
    using RulePrototype.Results;

    /// <summary>
    /// Führt eine Regel nach einer Regelprüfung aus.
    /// </summary>
    public interface IEnforcer
    {
        /// <summary>
        /// OldRuleId ties this enforcer to the rule id used by the older rule system.
        /// </summary>
        string OldRuleId { get; }

        /// <summary>
        /// PriorityGroup sets the order in which enforcers run against the same graph.
        /// </summary>
        PriorityGroup PriorityGroup { get; }

        /// <summary>
        /// Führt die Regel aus. Verändert dabei den Solution-Graph.
        /// </summary>
        void Execute(IReadOnlyResultList results, ISolutionGraph graph);
    }
}
