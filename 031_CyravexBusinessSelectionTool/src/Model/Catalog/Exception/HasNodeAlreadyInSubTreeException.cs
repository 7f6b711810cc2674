/*
 * An argument exception for nodes that already lie somewhere under the target node. It exposes the
 * offending nodes.
 */
using Cyravex.Business.SelectionTool.Model.Catalog;

namespace Cyravex.Business.SelectionTool.Model.Catalog.Exception;

public class HasNodeAlreadyInSubTreeException : ArgumentException
{
    public HasNodeAlreadyInSubTreeException(IEnumerable<ICatalogNode> violatingNodes, string message) : base(message)
    {
        ViolatingNodes = violatingNodes;
    }

    public IEnumerable<ICatalogNode> ViolatingNodes { get; }
}
