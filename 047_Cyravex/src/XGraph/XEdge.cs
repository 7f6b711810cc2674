/*
 * Edge type of the XGraph that connects two IXNode ends and extends the cloning of the generic
 * edge base.
 */
using System.Diagnostics;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.XGraph
{
    /// <summary>
    /// An edge between two <see cref="IXNode" />s.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Type={Type}, Source={Source.Id}, Target={Target.Id}")]
    public class XEdge : Edge<IXNode>, IXEdge
    {
        public XEdge()
        {
        }

        public XEdge(bool initializeId) : base(initializeId)
        {
        }

        public XEdge(Runtime.Serialization.IDeserializationContext context) : base(context)
        {
        }

        protected XEdge(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override object Clone()
        {
            // After the base clone, Source and Target are assigned from this edge, so the copy
            // points at the same node objects as the original.
            var clone = (XEdge)base.Clone();
            clone.Source = Source;
            clone.Target = Target;
            return clone;
        }
    }
}
