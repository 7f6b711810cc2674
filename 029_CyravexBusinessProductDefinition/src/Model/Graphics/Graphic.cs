using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Model.Graphics;

/// <summary>
/// Input element holding graphic content and a path, both stored as interned strings.
/// </summary>
public class Graphic : InputElement
{
    #region Fields

    private string _graphicContent;
    private string _graphicPath;

    #endregion Fields

    #region Constructors

    public Graphic(IDeserializationContext context) : base(context)
    {
        // Reads content before path, matching the write order in Serialize.
        _graphicContent = context.ReadString();
        _graphicPath = context.ReadString();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Graphic" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    public Graphic(string name) : base(name)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="Graphic"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="typeName">The type name</param>
    /// <param name="initializeId">Indicator whether the id should be initialized.</param>
    public Graphic(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="Graphic" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="path">The path.</param>
    public Graphic(string name, string path) : base(name)
    {
        GraphicPath = path;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets or sets the content of the graphic.
    /// </summary>
    /// <value>The content of the graphic.</value>
    [PersistentAttribute]
    public string GraphicContent
    {
        get => _graphicContent;
        set
        {
            // Values are interned before comparison and storage; null passes through as null.
            var sourceValue = value.InternOrNull();
            SetPropertyValue<string>(nameof(GraphicContent), sourceValue, ref _graphicContent);
        }
    }

    /// <summary>
    /// Gets or sets the graphic path.
    /// </summary>
    /// <value>The graphic path.</value>
    [PersistentAttribute]
    public string GraphicPath
    {
        get => _graphicPath;
        set
        {
            var sourceValue = value.InternOrNull();
            SetPropertyValue<string>(nameof(GraphicPath), sourceValue, ref _graphicPath);
        }
    }

    #endregion Properties

    #region Public methods

    /// <summary>
    /// Serializes an element with a <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.
    /// </summary>
    /// <param name="context">The <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.</param>
    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        // Content is written before path; the deserializing constructor relies on this order.
        context.Write(_graphicContent);
        context.Write(_graphicPath);
    }

    #endregion Public methods

    #region Nested types

    /// <summary>
    /// Property name constants for callers that refer to these properties by string; each equals
    /// the property name via nameof.
    /// </summary>
    public struct PropertiesKeys
    {
        #region Fields

        public const string GraphicContent = nameof(GraphicContent);
        public const string GraphicPath = nameof(GraphicPath);

        #endregion Fields
    }

    #endregion Nested types
}
