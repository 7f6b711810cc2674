/*
 * Section that collects input element properties. AllInputElementProperties lazily follows the
 * composite outgoing edges and yields only the targets that are InputElementProperties, skipping
 * any other kind of target.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.XGraph;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}")]

internal class InputElements : ChangeSetRoot
{
    public IEnumerable<InputElementProperties> AllInputElementProperties =>
        GetOutgoingEdges(Cyravex.Graph.AggregationType.Composite)
            .Where(edge => edge.Target is InputElementProperties)
            .Select(item => item.Target).OfType<InputElementProperties>();
}
