/*
 * An argument exception for nodes inserted while they already belong to a different parent. It
 * exposes the offending nodes.
 */
using Cyravex.Business.SelectionTool.Model.Catalog;

namespace Cyravex.Business.SelectionTool.Model.Catalog.Exception;

public class AlreadyHasParentException : ArgumentException
{
    public AlreadyHasParentException(IEnumerable<ICatalogNode> violatingNodes, string message) : base(message)
    {
        ViolatingNodes = violatingNodes;
    }

    public IEnumerable<ICatalogNode> ViolatingNodes { get; }
}
