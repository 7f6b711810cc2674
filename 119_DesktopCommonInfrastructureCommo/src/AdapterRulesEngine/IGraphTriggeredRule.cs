/*
 * A status rule: When tests a graph change set, and Then gets the status calculation service and a
 * read-only graph.
 */
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

public interface IGraphTriggeredRule : IStatusRuleBase
{
    bool When(GraphChangeSet changeSet);

	void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet);
}
