/*
 * Extends sub-graph adding with edges that join nodes. Before execution every queued connection is
 * validated, and the first bad one throws a CommandException. After the base class adds the
 * sub-graphs, each connection becomes an edge of the solution graph, so endpoints that live only
 * in the new sub-graphs are present by then.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class AddConnectedSubGraphsCommand : AddSubGraphsCommand
{
    public AddConnectedSubGraphsCommand()
    {
        Connections = new List<IdentifiableAssociation>();
    }

    public IList<IdentifiableAssociation> Connections { get; private set; }

    protected override bool CheckExecuteParameter(object parameter)
    {
        // An empty Connections list passes without checks and leaves only the base validation.
        foreach (var connection in Connections)
        {
            if (connection == null) throw new CommandException("Connection is null.");
            if (connection.Source == null) throw new CommandException("Source is null.");
            if (connection.Target == null) throw new CommandException("Target is null.");
            if (!Exists(connection.Source)) throw new CommandException("Source does not exist.");
            if (!Exists(connection.Target)) throw new CommandException("Target does not exist.");
            if (Exists(connection)) throw new CommandException("Connection already exists.");
        }

        return base.CheckExecuteParameter(parameter);
    }

    private bool Exists(IIdentifiable<string> identifiable)
    {
        // An identifiable counts as existing when any pending sub-graph or the solution graph
        // already holds it.
        return SubGraphMetaInfos.Select(s => s.SubGraph).Concat(new[] { SolutionGraph })
            .Any(g => g.ExistsIdentifiable(identifiable));
    }

    protected override IEnumerable<IIdentifiable<string>> OnSubGraphsAdded()
    {
        IGraph graph = SolutionGraph;
        foreach (var connection in Connections)
            graph.AddEdge(connection);

        return base.OnSubGraphsAdded();
    }
}
