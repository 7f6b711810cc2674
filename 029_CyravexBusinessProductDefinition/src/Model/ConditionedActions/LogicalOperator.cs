using System.Diagnostics;

using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions
{
    /// <summary>
    /// Stores the data for a logical operator.
    /// </summary>
    [DebuggerDisplay("Operator={Operator}")]
    public class LogicalOperator : InputElement
    {
        /// <summary>
        /// Set directly only by the deserialization constructor. Every other path goes through the
        /// Operator setter.
        /// </summary>
        private LogicalOperators _operator;

        #region Constructors

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public LogicalOperator(IDeserializationContext context) : base(context)
        {
            // Read right after the InputElement data, matching the position where Serialize writes
            // it.
            _operator = context.ReadEnum<LogicalOperators>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalOperator"/> class.
        /// </summary>
        public LogicalOperator() : base() { }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="initializeId">If <c>true</c> initialize id.</param>
        public LogicalOperator(string typeName, bool initializeId) : base(typeName, initializeId) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalOperator"/> class.
        /// </summary>
        /// <param name="op">Operator which is stored.</param>
        public LogicalOperator(LogicalOperators op)
        {
            // Goes through the property setter and relies on the parameterless InputElement
            // constructor for Id and type name.
            Operator = op;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The actual operator.
        /// </summary>
        [PersistentAttribute]
        public LogicalOperators Operator
        {
            get { return _operator; }
            set { this.SetPropertyValue(nameof(Operator), value, ref _operator); }
        }

        #endregion Properties

        #region Serialize

        /// <summary>
        /// Serialization.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);
            // Must follow base.Serialize. Swapping the order would make the deserialization
            // constructor read base data as the operator.
            context.Write(_operator);
        }

        #endregion Serialize
    }
}
