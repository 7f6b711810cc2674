using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Prices;

/// <summary>
/// A price group is a part of pricing. (E.g. consumer, retailer).
/// </summary>
[DebuggerDisplay("Id={Id}, Name={Name}, isHeadquarter={IsHeadquarter}, Factor={Factor}, Note={Note}, HexColor={HexColor}")]
public class PriceGroup : DeliveryElement
{
    #region Fields

    /// <summary>
    /// Multiplier applied to prices of this group; every public constructor except the
    /// deserializing one starts it at 1, the protected one takes it as given.
    /// </summary>
    private double _factor;

    /// <summary>
    /// Default colour string used until a constructor or caller sets HexColor; the deserializing
    /// constructor overwrites it with the stored value.
    /// </summary>
    private string _hexColor = "#FFFF0000";

    private bool _isHeadquarter;

    private string _note;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PriceGroup" /> class.
    /// </summary>
    public PriceGroup()
    {
        Factor = 1;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PriceGroup" /> class by a deserialization context.
    /// </summary>
    /// <param name="context">The deserialization context.</param>
    public PriceGroup(IDeserializationContext context) : base(context)
    {
        // Read order must mirror Serialize exactly: factor, colour, headquarter flag, note, after
        // the base fields.
        _factor = context.ReadDouble();
        _hexColor = context.ReadString();
        _isHeadquarter = context.ReadBool();
        _note = context.ReadString();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PriceGroup"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="note">The note.</param>
    /// <param name="isHeadquarter">if set to <c>true</c> if it is the headquarter price group.</param>
    /// <param name="hexColor">The hexadecimal color as string.</param>
    public PriceGroup(string name, string note, bool isHeadquarter, string hexColor) : base(name, nameof(PriceGroup), true)
    {
        // Name is set again after the base constructor so the change goes through this object's
        // property setter.
        Name = name;
        Note = note;
        IsHeadquarter = isHeadquarter;
        HexColor = hexColor;
        // Factor is set last so a group built this way always starts with a neutral multiplier of
        // 1.
        Factor = 1;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PriceGroup"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="initializeId">Indicator whether the id should be initialized.</param>
    public PriceGroup(string name, bool initializeId) : base(name, nameof(PriceGroup), initializeId)
    {
        Factor = 1;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PriceGroup"/> class for inherited classes.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="factor">The factor.</param>
    /// <param name="note">The note.</param>
    /// <param name="isHeadquarter">if set to <c>true</c> it is the headquarter price group.</param>
    /// <param name="hexColor">The hexadecimal color as string.</param>
    /// <param name="typeName">The type name of the inherited class.</param>
    protected PriceGroup(string name, double factor, string note, bool isHeadquarter, string hexColor, string typeName) : base(name, typeName, true)
    {
        // Unlike the public constructors, the caller supplies the factor here, so derived groups
        // can start with a value other than 1.
        Name = name;
        Factor = factor;
        Note = note;
        IsHeadquarter = isHeadquarter;
        HexColor = hexColor;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets or sets the factor for the price.
    /// </summary>
    /// <value>The factor for the price.</value>
    [PersistentAttribute]
    public double Factor
    {
        get => _factor;
        set => SetPropertyValue(nameof(Factor), value, ref _factor);
    }

    /// <summary>
    /// Gets or sets the hexadecimal color as string.
    /// </summary>
    /// <value>The hexadecimal color as string.</value>
    [PersistentAttribute]
    public string HexColor
    {
        get => _hexColor;
        set => SetPropertyValue(nameof(HexColor), value, ref _hexColor);
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is headquarter.
    /// </summary>
    /// <value><c>true</c> if this instance is headquarter; otherwise, <c>false</c>.</value>
    [PersistentAttribute]
    public bool IsHeadquarter
    {
        get => _isHeadquarter;
        set => SetPropertyValue(nameof(IsHeadquarter), value, ref _isHeadquarter);
    }

    /// <summary>
    /// Gets or sets the note.
    /// </summary>
    /// <value>The note.</value>
    [PersistentAttribute]
    public string Note
    {
        get => _note;
        set => SetPropertyValue(nameof(Note), value, ref _note);
    }

    #endregion Properties

    #region Public methods

    /// <summary>
    /// Serializes an element with a <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.
    /// </summary>
    /// <param name="context">The <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.</param>
    public override void Serialize(ISerializationContext context)
    {
        // Field order here is the binary layout; changing it breaks reading groups written
        // earlier.
        base.Serialize(context);
        context.Write(_factor);
        context.Write(_hexColor);
        context.Write(_isHeadquarter);
        context.Write(_note);
    }

    #endregion Public methods
}
