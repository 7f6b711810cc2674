using System.Collections.Generic;

namespace Cyravex.Collections.Generic
{
    /// <summary>
    /// Defines wether an Instance exposes at least behaviour of a baumm-node, with <see
    /// cref="Children" /> and <see cref="Parent" /> .
    /// </summary>
    public interface ITreeNode<T>
    {
        /// <summary>
        /// Adds a new node with <paramref name="item" /> to the children's collection
        /// </summary>
        /// <param name="item">The item object to add</param>
        ITreeNode<T> AddChild(T item);

        /// <summary>
        /// Adds Instance of <see cref="TreeNode" /> to children's collection
        /// </summary>
        /// <param name="node">The node object to add</param>
        void AddChild(ITreeNode<T> node);

        /// <summary>Gets the children nodes of the node</summary>
        /// <value>An <see cref="IEnumerable{TreeNode}" /></value>
        IEnumerable<ITreeNode<T>> Children { get; }

        /// <summary>
        /// Settable, so the parent link is not guaranteed to match the Children of the node it
        /// points to.
        /// </summary>
        ITreeNode<T> Parent { get; set; }

        /// <summary>
        /// Removes a child from the node's children collection which belongs to the node with
        /// value <paramref name="item" />
        /// </summary>
        /// <param name="item">The value object of the targeted node</param>
        void RemoveChild(T item);

        /// <summary>
        /// Removes all children within the children collection of this node. The children
        /// collection will be empty after this operation.
        /// </summary>
        void RemoveChildren();

        /// <summary>Gets or sets the value of the node</summary>
        /// <value>A <see cref="T" /></value>
        T Value { get; set; }
    }
}
