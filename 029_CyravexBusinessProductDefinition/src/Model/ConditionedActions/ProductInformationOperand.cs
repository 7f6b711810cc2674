using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions
{
    /// <summary>
    /// Operand class which stores product information type and etc.
    /// </summary>
    /// <seealso cref="Operand" />
    public class ProductInformationOperand : Operand
    {
        /// <summary>
        /// Stays null unless set through a constructor taking additionalType or through the
        /// property.
        /// </summary>
        private string _additionalType;
        /// <summary>
        /// Stays false unless set through a constructor taking setIndex or through the property.
        /// </summary>
        private bool _setIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInformationOperand"/> class.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public ProductInformationOperand(IDeserializationContext context) : base(context)
        {
            // Read after the base Operand data in the order Serialize writes them: AdditionalType,
            // then SetIndex.
            _additionalType = context.ReadString();
            _setIndex = context.ReadBool();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInformationOperand"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        public ProductInformationOperand(OperandPositions position) : base(position) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInformationOperand"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="initializeId">if set to <c>true</c> [initialize identifier].</param>
        /// <param name="typeName">Name of the type.</param>
        public ProductInformationOperand(OperandPositions position, bool initializeId, string typeName) : base(position, typeName, initializeId) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInformationOperand"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="constantValue">The constant value.</param>
        public ProductInformationOperand(OperandPositions position, string constantValue) : base(position, constantValue) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInformationOperand"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="additionalType">Type of the additional.</param>
        /// <param name="setIndex">if set to <c>true</c> [set index].</param>
        public ProductInformationOperand(OperandPositions position, string additionalType, bool setIndex) : base(position)
        {
            // No constant value is passed here, unlike the four-argument overload below.
            AdditionalType = additionalType;
            SetIndex = setIndex;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInformationOperand"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="constantValue">The constant value.</param>
        /// <param name="additionalType">Type of the additional.</param>
        /// <param name="setIndex">if set to <c>true</c> [set index].</param>
        public ProductInformationOperand(OperandPositions position, string constantValue, string additionalType, bool setIndex) : base(position, constantValue)
        {
            // With two string-like arguments, (position, "x") picks the constant-value overload,
            // while (position, "x", true) treats "x" as AdditionalType. Pass four arguments to set
            // both.
            AdditionalType = additionalType;
            // Both are assigned after the base constructor has taken the constant value.
            SetIndex = setIndex;
        }

        /// <summary>
        /// Stores an external product information type.
        /// </summary>
        [PersistentAttribute]
        public string AdditionalType
        {
            get { return _additionalType; }
            set { this.SetPropertyValue(nameof(AdditionalType), value, ref _additionalType); }
        }

        /// <summary>
        /// This is used for hardware configuration part choice index.
        /// </summary>
        [PersistentAttribute]
        public bool SetIndex
        {
            get { return _setIndex; }
            set { this.SetPropertyValue(nameof(SetIndex), value, ref _setIndex); }
        }

        /// <inheritdoc/>
        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);
            // Must follow base.Serialize and keep this order, because the deserialization
            // constructor reads the string, then the bool.
            context.Write(_additionalType);
            context.Write(_setIndex);
        }
    }
}
