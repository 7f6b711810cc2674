using System;
using Cyravex.Undo;

namespace Cyravex.Graph
{
    /// <summary>
    /// Performs the task of adding an edge to a graph.
    /// </summary>
    public class AddEdgeAction : IPatchAction<IGraph, object, IGraphElement>
    {
        /// <summary>
        /// Executes the action which uses the <see cref="AbstractPatch{T}.Value" /> as the base to do his task and
        /// returns the new value.
        /// </summary>
        /// <param name="patch">The patch which hold the <see cref="AbstractPatch{T}.Value">value</see> the action will use and the global <see cref="AbstractPatch{T}.Location">location</see>.</param>
        /// <param name="location">The specific location of the data the action will execute on.</param>
        /// <param name="value">The value of the action.</param>
        /// <returns>
        /// The new value after the action has executed.
        /// </returns>
        /// <exception cref="ArgumentNullException">patch</exception>
        public IGraph Execute(AbstractPatch<IGraph> patch, object location, IGraphElement value)
        {
            // Only a null patch throws. A value that is not an IEdge, including null, leaves the
            // graph unchanged and returns it.
            if (patch == null)
                throw new ArgumentNullException("patch");

            var edge = value as IEdge;
            if (edge == null)
                return patch.Value;

            // Mutates the graph held by the patch in place, and returns that same instance rather
            // than a copy.
            patch.Value.AddEdge(edge);

            return patch.Value;
        }
    }
}
