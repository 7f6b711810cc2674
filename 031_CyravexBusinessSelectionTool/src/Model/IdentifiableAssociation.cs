/*
 * An edge type whose constructors set its Type and, optionally, its endpoints. Its serialization
 * constructor only defers to Edge.
 */
using System;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Edge between two <see cref="Identifiable"/>s of the solution graph (parent to child unless a
    /// subclass says otherwise).
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, Type={Type}")]
    public class IdentifiableAssociation : Edge
    {
        public IdentifiableAssociation()
        {
            Type = nameof(IdentifiableAssociation);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so Type is set before Source and Target.
        /// </summary>
        public IdentifiableAssociation(INode source, INode target) : this()
        {
            Source = source;
            Target = target;
        }

        /// <summary>
        /// Does not chain to this(), so Type is exactly typeName and no default is set first.
        /// </summary>
        public IdentifiableAssociation(string typeName, bool initializeId) : base(initializeId)
        {
            Type = typeName;
        }

        protected IdentifiableAssociation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Always builds a plain IdentifiableAssociation, then copies this instance's properties
        /// onto it with CopyPropertiesTo.
        /// </summary>
        public override object Clone()
        {
            var clone = new IdentifiableAssociation();
            CopyPropertiesTo(clone);
            return clone;
        }
    }
}
