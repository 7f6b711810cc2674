/*
 * Graph holding one change set and its sections. Change sets are added as root nodes and
 * identifiable associations as edges, each after a null check that throws a
 * ChangeSetGraphException wrapping an ArgumentNullException. Clone copies this graph into a new
 * one through ChangeSetGraphFactory. The existence checks either test one business object as a
 * node or run a predicate over every node.
 */
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Exceptions;
using Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Factories;
using Cyravex.XGraph;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

internal class ChangeSetGraph : XGraph.XGraph, IChangeSetGraph
{
    public void Add(IdentifiableAssociation identifiableAssociation)
    {
        if (null == identifiableAssociation)
        {
            throw new ChangeSetGraphException("identifiableAssociation is not set.",
                new ArgumentNullException(nameof(identifiableAssociation)));
        }

        AddEdge(identifiableAssociation);
    }

    /// <summary>
    /// A change set always becomes a root node, unlike associations, which are added as
    /// edges.
    /// </summary>
    public void Add(ChangeSet changeSet)
    {
        if (null == changeSet)
        {
            throw new ChangeSetGraphException("changeSet is not set.",
                new ArgumentNullException(nameof(changeSet)));
        }

        AddRootNode(changeSet);
    }

    public override object Clone()
    {
        var factory = new ChangeSetGraphFactory();
        // CreateGraph returns a new ChangeSetGraph, so the clone has the same concrete type as
        // this graph.
        var productGraph = factory.CreateGraph();
        factory.CloneGraph(this, productGraph);
        return productGraph;
    }

    public bool ExistsIdentifiable(IBusinessObject businessObject)
    {
        if (null == businessObject)
        {
            throw new ChangeSetGraphException("businessObject is not set.",
                new ArgumentNullException(nameof(businessObject)));
        }

        // A business object that isn't an XNode reaches ExistsNode as null.
        return ExistsNode(businessObject as XNode);
    }


    public bool ExistsIdentifiable(Func<IBusinessObject, bool> predicate)
    {
        // Nodes that aren't IBusinessObject are passed to the predicate as null, so the predicate
        // has to accept null.
        return Nodes.Any(node => predicate(node as IBusinessObject));
    }
}
