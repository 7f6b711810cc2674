using Cyravex.Runtime.Serialization;

namespace Cyravex.Graph
{
    /// <summary>
    /// Binary serialization of a graph element: Id, Name, Type and the free properties. Derived elements write
    /// their own fields after calling the base and read them back in the same order in their
    /// <see cref="IDeserializationContext" /> constructor.
    /// </summary>
    public partial class GraphElement : IBinarySerializable
    {
        public GraphElement(IDeserializationContext context) : this(false)
        {
            _id = context.ReadString();
            _name = context.ReadString();
            _type = context.ReadString();
            context.ReadProperties(this);
        }

        public virtual void Serialize(ISerializationContext context)
        {
            context.Write(_id);
            context.Write(_name);
            context.Write(_type);
            context.WriteProperties(this);
        }

        /// <summary>
        /// Resolves the references whose ids the deserialization constructor pushed, once all elements exist.
        /// </summary>
        public virtual void DeserializeReferences(IDeserializationContext context)
        {
        }
    }
}
