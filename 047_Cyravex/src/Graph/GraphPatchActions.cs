using Cyravex.Collections.Generic;
using Cyravex.Reflection;
using Cyravex.Runtime.Serialization;
using Cyravex.Undo;

namespace Cyravex.Graph
{
    /// <summary>
    /// Removes the given node from the patched graph; values that are not nodes are ignored.
    /// </summary>
    public class RemoveNodeAction : IPatchAction<IGraph, object, IGraphElement>
    {
        public IGraph Execute(AbstractPatch<IGraph> patch, object location, IGraphElement value)
        {
            if (patch == null)
                throw new ArgumentNullException("patch");

            if (value is INode node)
                patch.Value.RemoveNode(node);

            return patch.Value;
        }
    }

    /// <summary>
    /// Removes the given edge from the patched graph; values that are not edges are ignored.
    /// </summary>
    public class RemoveEdgeAction : IPatchAction<IGraph, object, IGraphElement>
    {
        public IGraph Execute(AbstractPatch<IGraph> patch, object location, IGraphElement value)
        {
            if (patch == null)
                throw new ArgumentNullException("patch");

            if (value is IEdge edge)
                patch.Value.RemoveEdges(new[] { edge });

            return patch.Value;
        }
    }

    /// <summary>
    /// Sets the property named by the location on the given element to the value kept by the
    /// action (scalar collections are kept as a copy).
    /// </summary>
    public class SetGraphElementPropertyAction : IPatchAction<IGraph, object, IGraphElement>
    {
        public SetGraphElementPropertyAction(object value)
        {
            var type = value?.GetType();
            if (type != null && !type.IsScalarType() && type.ImplementsGenericInterface(typeof(IScalarTypeCollection<>)))
                Value = SerializationHelper.DeepClone(value);
            else
                Value = value;
        }

        public object Value { get; set; }

        public IGraph Execute(AbstractPatch<IGraph> patch, object location, IGraphElement value)
        {
            if (patch == null)
                throw new ArgumentNullException("patch");

            var position = location?.ToString();
            if (string.IsNullOrEmpty(position))
                throw new ArgumentNullException("location");

            if (!value.SetProperty(position, Value, true))
                throw new Exception("set property failed.");

            return patch.Value;
        }
    }

    /// <summary>
    /// Removes the property named by the location from the given element.
    /// </summary>
    public class RemoveGraphElementPropertyAction : IPatchAction<IGraph, object, IGraphElement>
    {
        public IGraph Execute(AbstractPatch<IGraph> patch, object location, IGraphElement value)
        {
            if (patch == null)
                throw new ArgumentNullException("patch");

            var position = location?.ToString();
            if (string.IsNullOrEmpty(position))
                throw new ArgumentNullException("location");

            if (!value.RemoveProperty(position))
                throw new Exception("remove property failed.");

            return patch.Value;
        }
    }

    /// <summary>
    /// Sets the end named by the location ("Source" or "Target") of the given edge to the node
    /// kept by the action.
    /// </summary>
    public class SetEdgeNodeAction : IPatchAction<IGraph, object, IEdge>
    {
        public SetEdgeNodeAction(INode value)
        {
            Value = value;
        }

        public INode Value { get; set; }

        public IGraph Execute(AbstractPatch<IGraph> patch, object location, IEdge value)
        {
            if (patch == null)
                throw new ArgumentNullException("patch");

            switch (location?.ToString())
            {
                case "Source":
                    value.Source = Value;
                    break;
                case "Target":
                    value.Target = Value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(location));
            }

            return patch.Value;
        }
    }
}
