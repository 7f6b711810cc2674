using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.BaseObjects;

/// <summary>
/// Input element with a delivery flag controlling inclusion in consistency checks and code
/// generation.
/// </summary>
public abstract class DeliveryElement : InputElement
{
    #region Fields

    private bool _delivery;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Internal parameterless constructor, so only this assembly can create instances this way.
    /// </summary>
    internal DeliveryElement()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DeliveryElement" /> class.
    /// </summary>
    /// <param name="context">The context.</param>
    public DeliveryElement(IDeserializationContext context) : base(context)
    {
        // The delivery flag is the only field this class adds after the InputElement fields.
        _delivery = context.ReadBool();
    }

    // Needed for derived types

    /// <summary>
    /// Initializes a new instance of the <see cref="DeliveryElement" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    protected DeliveryElement(string name) : base(name)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="DeliveryElement"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="typeName">The type name.</param>
    /// <param name="initializeId">Indicator whether the id should be initialized.</param>
    protected DeliveryElement(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="DeliveryElement" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="delivery">if set to <c>true</c> this delivery element should be shown in the kit consistency check and code generation.</param>
    protected DeliveryElement(string name, bool delivery) : base(name)
    {
        // Set through the property so a true value raises a change notification.
        Delivery = delivery;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating whether [delivery].
    /// Determines whether or not the delivery element is a delivery and should be considered in the consistency checks and code generation.
    /// </summary>
    /// <value><c>true</c> if [delivery]; otherwise, <c>false</c>.</value>
    [PersistentAttribute]
    public bool Delivery
    {
        get => _delivery;
        set => SetPropertyValue(nameof(Delivery), value, ref _delivery);
    }

    #endregion Properties

    #region Public methods

    /// <summary>
    /// Serializes an element with an <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.
    /// </summary>
    /// <param name="context">The <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.</param>
    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        // Written after all base fields; derived classes append theirs after this one.
        context.Write(_delivery);
    }

    #endregion Public methods
}
