using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions
{
    /// <summary>
    /// Class represents a list of Action expression objects that are related in an association table
    /// </summary>
    /// <seealso cref="IdentifiableAssociation" />
    public class ActionAssociation : IdentifiableAssociation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionAssociation"/> class.
        /// </summary>
        public ActionAssociation() : base() { }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="initializeId">If <c>true</c> initialize id.</param>
        public ActionAssociation(string typeName, bool initializeId) : base(typeName, initializeId) { }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public ActionAssociation(IDeserializationContext context) : base(context) { }
    }
}
