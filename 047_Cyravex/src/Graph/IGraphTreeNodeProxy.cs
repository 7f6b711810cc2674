using System.Collections.Generic;

namespace Cyravex.Graph
{
    /// <summary>
    /// Represents the <see cref="INode" /> in a <see cref="IGraph" /> as Tree and provides access for
    /// NodesAndChildrenNodes.
    /// </summary>
    public interface IGraphTreeNodeProxy
    {
        /// <summary>
        /// Gets the children proxies of the node.
        /// </summary>
        IEnumerable<IGraphTreeNodeProxy> Children { get; }

        /// <summary>
        /// Graph node wrapped by this tree proxy.
        /// </summary>
        INode Node { get; }
    }
}
