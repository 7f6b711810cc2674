using System.Diagnostics;

using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions
{
    /// <summary>
    /// ConditionExpression objects are used to compare two operand object using the comparison operator.
    /// Expression -> ConditionExpression
    /// </summary>
    /// <seealso cref="IdentifiableInputElement{IdentifiableAssociation}" />
    [DebuggerDisplay("Operator={Operator}, Id={Id}, Name={Name}, Type={Type}")]
    public class ConditionExpression : Expression
    {
        /// <summary>
        /// Assigned directly when deserializing, so SetPropertyValue is bypassed there. All other
        /// constructors and callers go through Operator.
        /// </summary>
        private CompareOperators _operator;

        #region Constructors

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public ConditionExpression(IDeserializationContext context) : base(context)
        {
            // Read after the base Expression data, in the same position where Serialize writes it.
            _operator = context.ReadEnum<CompareOperators>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionExpression"/> class.
        /// </summary>
        public ConditionExpression() : base() { }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="initializeId">If <c>true</c> initialize id.</param>
        public ConditionExpression(string typeName, bool initializeId) : base(typeName, initializeId) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionExpression"/> class.
        /// </summary>
        public ConditionExpression(CompareOperators compareOperator)
        {
            // Goes through the property setter, unlike the deserialization constructor. The Id and
            // type name are left to the parameterless Expression constructor.
            Operator = compareOperator;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// If the result should be compared to a specific value, this property holds it.
        /// </summary>
        [PersistentAttribute]
        public CompareOperators Operator
        {
            get { return _operator; }
            set { this.SetPropertyValue(nameof(Operator), value, ref _operator); }
        }

        #endregion Properties

        #region Methods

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
            // Must stay after base.Serialize, because the deserialization constructor reads the
            // operator only once the base fields are consumed.
            context.Write(_operator);
        }

        /// <summary>
        /// Sets the operator.
        /// </summary>
        /// <param name="enumerator">Enumerator.</param>
        public override void SetOperator(Enum enumerator)
        {
            // Only CompareOperators values are taken. ActionOperators, other enums or null leave
            // the operator unchanged without error.
            if (enumerator is CompareOperators)
            {
                this.Operator = (CompareOperators)enumerator;
            }
        }

        #endregion Methods
    }
}
