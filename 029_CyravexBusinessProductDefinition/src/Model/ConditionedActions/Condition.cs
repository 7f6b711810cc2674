using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions
{
    /// <summary>
    /// Class represents a list of Action expression objects that are related in an association table
    /// </summary>
    /// <seealso cref="IdentifiableAssociation" />
    public class Condition : IdentifiableAssociation
    {
        #region Constructors

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public Condition(IDeserializationContext context) : base(context) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Condition"/> class.
        /// </summary>
        public Condition() : base() { }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="initializeId">If <c>true</c> initialize id.</param>
        public Condition(string typeName, bool initializeId) : base(typeName, initializeId) { }

        #endregion Constructors
    }
}
