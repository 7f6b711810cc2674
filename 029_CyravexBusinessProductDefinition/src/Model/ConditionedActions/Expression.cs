using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions
{
    /// <summary>
    /// This isn't an identifiable object, because it is only used in this class.
    /// Therefore, it is not consolided inside the model context.
    /// </summary>
    /// <remarks>
    /// If in the future we need expression Ids or names, this should work out of the box.
    /// </remarks>
    /// <seealso cref="IdentifiableInputElement{Ass}" />
    public abstract class Expression : InputElement, ISorting
    {
        /// <summary>
        /// Null means no comparison. The stream stores a presence flag before the value, so null
        /// survives a round trip.
        /// </summary>
        private CompareOperators? _comparator;
        private string _propertyKey;
        /// <summary>
        /// Orders expressions relative to each other. It is persisted so the order survives
        /// serialization.
        /// </summary>
        private int _sorting;

        #region Constructors

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public Expression(IDeserializationContext context) : base(context)
        {
            // This is the presence flag written by Serialize. When it is false, no operator value
            // follows and the comparator stays null.
            if (context.ReadBool())
            {
                _comparator = context.ReadEnum<CompareOperators>();
            }

            // PropertyKey and Sorting come after the optional comparator, so the flag must be
            // consumed even when no value follows.
            _propertyKey = context.ReadString();
            _sorting = context.ReadInt();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Expression"/> class.
        /// </summary>
        protected Expression() : base() { }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="initializeId">If <c>true</c> initialize id.</param>
        protected Expression(string typeName, bool initializeId) : base(typeName, initializeId) { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// If the result should be compared to a specific value, this property holds it.
        /// </summary>
        [PersistentAttribute]
        public CompareOperators? Comparator
        {
            get { return _comparator; }
            set { this.SetPropertyValue(nameof(Comparator), value, ref _comparator); }
        }

        /// <summary>
        /// The key value of the delivery property or content. Used for current values of a product.
        /// </summary>
        /// <seealso cref="Context"/>
        [PersistentAttribute]
        public string PropertyKey
        {
            get { return _propertyKey; }
            set { this.SetPropertyValue(nameof(PropertyKey), value, ref _propertyKey); }
        }

        /// <summary>
        /// Represents the order of the expressions.
        /// </summary>
        [PersistentAttribute]
        public int Sorting
        {
            get { return _sorting; }
            set { this.SetPropertyValue(nameof(Sorting), value, ref _sorting); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the operator.
        /// </summary>
        /// <returns>Returns operator as enum.</returns>
        public abstract Enum GetOperator();

        /// <summary>
        /// Serialization.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);

            // The flag comes first and the value only when present. A null comparator costs one
            // bool; a set one costs a bool plus the enum. Derived types append their own data
            // after Sorting.
            context.Write(_comparator != null);

            if (_comparator != null)
            {
                context.Write(_comparator.Value);
            }

            // PropertyKey, then Sorting, mirrors the read order in the deserialization
            // constructor.
            context.Write(_propertyKey);
            context.Write(_sorting);
        }

        /// <summary>
        /// Sets the operator.
        /// </summary>
        /// <param name="enumerator">Enumerator.</param>
        public abstract void SetOperator(Enum enumerator);

        #endregion Methods
    }
}
