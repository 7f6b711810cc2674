using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Runtime.Serialization;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Model.BaseObjects;

/// <summary>
/// Base class for input elements e.g. through the GUI.
/// </summary>
public abstract class InputElement : XNode, IBusinessObject
{
    #region Fields

    /// <summary>
    /// Base for persisted graph nodes with type name, description, mapping mode and text id.
    /// </summary>
    private ProductLevels _definedIn;

    private string _description;

    private MappingMode _mappingMode;

    private string _textId;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="InputElement" /> class.
    /// </summary>
    protected InputElement()
    {
        // The runtime type name is used as Type when no explicit type name is given.
        InitializeType(GetType().Name);
    }

    public InputElement(IDeserializationContext context) : base(context)
    {
        // Base stream order: product level, description, mapping mode, text id; Serialize writes
        // the same.
        _definedIn = context.ReadEnum<ProductLevels>();
        _description = context.ReadString();
        _mappingMode = context.ReadEnum<MappingMode>();
        _textId = context.ReadString();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InputElement"/> class.
    /// </summary>
    /// <param name="typeName">The type name.</param>
    /// <param name="initializeId">Indicator whether the id should be initialized.</param>
    protected InputElement(string typeName, bool initializeId) : base(initializeId)
    {
        InitializeType(typeName);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InputElement" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    protected InputElement(string name) : this()
    {
        // Type is already set by this(); it is set again with the same runtime name.
        Name = name;
        InitializeType(GetType().Name);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InputElement"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="typeName">The type name.</param>
    /// <param name="initializeId">Indicator whether the id should be initialized.</param>
    protected InputElement(string name, string typeName, bool initializeId) : base(initializeId)
    {
        Name = name;
        InitializeType(typeName);
    }

    /// <summary>
    /// Determines if this element is used in a special product variation
    /// </summary>
    /// <value>The definition.</value>
    [PersistentAttribute]
    public ProductLevels DefinedIn
    {
        get => _definedIn;
        set => SetPropertyValue(nameof(DefinedIn), value, ref _definedIn);
    }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    [PersistentAttribute]
    public string Description
    {
        get => _description;
        set => SetPropertyValue(nameof(Description), value, ref _description);
    }

    /// <summary>
    /// Gets or sets the mapping mode.
    /// </summary>
    /// <value>The mapping mode.</value>
    [PersistentAttribute(false)]
    public virtual MappingMode MappingMode
    {
        get => _mappingMode;
        set => SetPropertyValue(nameof(MappingMode), value, ref _mappingMode);
    }

    /// <summary>
    /// Gets or sets the text id für language key on generation.
    /// </summary>
    /// <value>The text id für language key on generation.</value>
    [PersistentAttribute]
    public string TextId
    {
        get => _textId;
        set => SetPropertyValue(nameof(TextId), value, ref _textId);
    }

    #endregion Constructors

    #region Public methods

    /// <summary>
    /// Clones the business object.
    /// </summary>
    /// <returns>The clone of the business object.</returns>
    public override object Clone()
    {
        // Clones by a serialize-deserialize round trip, then attaches the same edge objects to the
        // copy; the edges are shared, not copied.
        var bo = (BoCreationHelper.TryDeserializeWithReflection(this) as IXNode)!;
        bo.AddEdge(Edges.ToArray());
        return bo;
    }

    /// <summary>
    /// Serializes an element with a <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.
    /// </summary>
    /// <param name="context">The <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.</param>
    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        context.Write(_definedIn);
        context.Write(_description);
        context.Write(_mappingMode);
        context.Write(_textId);
    }

    #endregion Public methods

    #region Protected methods

    protected void SetPropertyValue<T>(string propertyName, T newValue, ref T propertyReference)
    {
        // Equal values are still stored, but no notification is raised.
        if (Equals(newValue, propertyReference))
        {
            propertyReference = newValue;
        }
        else
        {
            var oldValue = propertyReference;
            propertyReference = newValue;

            // Notifies with the old value; null replaced by null never notifies.
            if (newValue is not null || oldValue is not null)
            {
                NotifyPropertyChanged(oldValue, propertyName);
            }
        }
    }

    #endregion Protected methods

    #region Private methods

    private void InitializeType(string typeName)
    {
        // Notification is turned off so setting Type raises no change event, then turned back on
        // unconditionally.
        NotificationEnabled = false;
        Type = typeName;
        NotificationEnabled = true;
    }

    #endregion Private methods
}
