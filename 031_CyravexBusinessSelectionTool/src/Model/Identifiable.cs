using System;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Base of all nodes of the solution graph (solution, projects, devices, articles, slots, ...).
    /// Id, Name, Type and the free properties come from <see cref="GraphElement"/>.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, Name={Name}, Type={Type}")]
    public class Identifiable : Node, Cyravex.Business.Model.IBusinessObject
    {
        /// <summary>
        /// Type is left to the derived types (or the properties read back).
        /// </summary>
        public Identifiable()
        {
        }

        public Identifiable(bool initializeId) : base(initializeId)
        {
        }

        /// <summary>
        /// A node standing for an object known only by its id (e.g. a plug-in module).
        /// </summary>
        public Identifiable(string id)
        {
            Id = id;
        }

        protected Identifiable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Binary deserialization; derived types read their own fields after this.
        /// </summary>
        public Identifiable(Cyravex.Runtime.Serialization.IDeserializationContext context)
            : base(context)
        {
        }

        public override object Clone()
        {
            var clone = new Identifiable();
            CopyPropertiesTo(clone);
            return clone;
        }
    }
}
