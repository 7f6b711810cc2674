/*
 * When checks a graph change set; Then receives the writable graph.
 */
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

public interface IGraphManipulationRule : IRuleBase
{
    bool When(GraphChangeSet changeSet);

    void Then(IGraph graph, GraphChangeSet changeSet);
}
