using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.Graph
{
    /// <summary>
    /// A plain graph node; its edges are kept by the graph.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Type={Type}, Id={Id}, Name={Name}")]
    public class Node : GraphElement, INode
    {
        public Node()
        {
        }

        public Node(bool initializeId) : base(initializeId)
        {
        }

        protected Node(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public Node(Runtime.Serialization.IDeserializationContext context) : base(context)
        {
        }
    }
}
