using System.Diagnostics;

using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions
{
    /// <summary>
    /// ActionExpression objects represent a single action and are used to execute an action on
    /// an action expression.
    /// Expression -> ActionExpression
    /// </summary>
    /// <seealso cref="IdentifiableInputElement{IdentifiableAssociation}" />
    [DebuggerDisplay("Operator={Operator}, Id={Id}, Name={Name}, Type={Type}")]
    public class ActionExpression : Expression
    {
        /// <summary>
        /// Assigned directly during deserialization, so SetPropertyValue is bypassed only there.
        /// </summary>
        private ActionOperators _operator;

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public ActionExpression(IDeserializationContext context) : base(context)
        {
            // The operator follows the base Expression data in the stream, so it is read only
            // after the base constructor has consumed its part.
            _operator = context.ReadEnum<ActionOperators>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionExpression"/> class.
        /// </summary>
        public ActionExpression() : base() { }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="initializeId">If <c>true</c> initialize id.</param>
        public ActionExpression(string typeName, bool initializeId) : base(typeName, initializeId) { }

        /// <summary>
        /// Each Action Expression has an action expression which manipulates the changed value.
        /// </summary>
        [PersistentAttribute]
        public ActionOperators Operator
        {
            get { return _operator; }
            set { this.SetPropertyValue(nameof(Operator), value, ref _operator); }
        }

        /// <summary>
        /// Gets the operator.
        /// </summary>
        /// <returns>Returns operator as enum.</returns>
        public override Enum GetOperator() => Operator;

        /// <summary>
        /// Serialization.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);
            // Written after base.Serialize to mirror the deserialization constructor. Moving it
            // earlier would misalign the stream.
            context.Write(_operator);
        }

        /// <summary>
        /// Sets the operator.
        /// </summary>
        /// <param name="enumerator">Enumerator.</param>
        public override void SetOperator(Enum enumerator)
        {
            // Enums of any other type, including CompareOperators, are silently ignored and leave
            // the current operator unchanged. A null argument is ignored the same way.
            if (enumerator is ActionOperators)
            {
                this.Operator = (ActionOperators)enumerator;
            }
        }
    }
}
