using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Xunit;

namespace Cyravex.ProductDefinition.Tests;

/// <summary>Looking up a node's associations of one type with a predicate.</summary>
public class ProductDefinitionGraphAssociationTests
{
    /// <summary>
    /// A group holding two options: a lambda over the association type picks the one association it
    /// names, going in to an option and out from the group.
    /// </summary>
    [Fact]
    public void AssociationPredicateOverloadsFilterByThePredicate()
    {
        var graph = new ProductDefinitionGraph(ProductLevels.ProductFamily);
        graph.AddProductDefinition(ProductDefinitionFactory.CreateProductDefinition());
        var group = ProductDefinitionFactory.CreateGroup("Options", true, true);
        graph.AddSubGroups(graph.GetProductDefinition(), group);
        var first = ProductDefinitionFactory.CreateOptionBool("First", false);
        var second = ProductDefinitionFactory.CreateOptionBool("Second", false);
        graph.AddOptions(group, first, second);

        var incoming = graph.GetIncomingAssociations<DefaultAssociation>(first, association => association.Source == group).ToList();
        var outgoing = graph.GetOutgoingAssociations<DefaultAssociation>(group, association => association.Target == second).ToList();

        Assert.Same(first, Assert.Single(incoming).Target);
        Assert.Same(second, Assert.Single(outgoing).Target);
    }
}
