/*
 * Graph node holding one translated text: the translation, its language code, the name of the text
 * property it translates and an optional target type. The language defaults to English unless a
 * constructor is given one. Constructors write the translation field directly, so no change is
 * notified while building. InitializeType sets the node's Type last, with notifications off.
 * Persistence writes four values after the base node data, in the order the deserializing
 * constructor reads them.
 */
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Runtime.Serialization;
using Cyravex.XGraph;
using System;
using System.Linq;

namespace Cyravex.Business.ProductDefinition.Model.BaseObjects;

public class TranslatedTextElement : XNode, IBusinessObject
{
    private string _translation;
    /// <summary>
    /// Used when no language code is passed; the two-argument constructor, for example, yields
    /// "en".
    /// </summary>
    private string _languageCode = Translations.LanguageCode.English;

    /// <summary>
    /// Reads language, text property, target type and translation in the same order Serialize
    /// writes them; it does not call InitializeType.
    /// </summary>
    public TranslatedTextElement(IDeserializationContext context)
        : base(context)
    {
        _languageCode = context.ReadString();
        TextProperty = context.ReadString();
        TextTargetType = context.ReadString();
        _translation = context.ReadString();
    }

    public TranslatedTextElement()
    {
        InitializeType(GetType().Name);
    }

    public TranslatedTextElement(string textProperty, string translation)
    {
        TextProperty = textProperty;
        _translation = translation;
        InitializeType(GetType().Name);
    }

    public TranslatedTextElement(string textProperty, string translation, string languageCode)
    {
        TextProperty = textProperty;
        _translation = translation;
        _languageCode = languageCode;
        InitializeType(GetType().Name);
    }

    public TranslatedTextElement(string textProperty, string translation, string languageCode, string textTargetType)
    {
        TextProperty = textProperty;
        _translation = translation;
        _languageCode = languageCode;
        TextTargetType = textTargetType;
        InitializeType(GetType().Name);
    }

    /// <summary>
    /// Sets only the type name; text property, translation and target type stay null and the
    /// language stays "en".
    /// </summary>
    public TranslatedTextElement(string typeName, bool initializeId)
        : base(initializeId)
    {
        InitializeType(typeName);
    }

    protected TranslatedTextElement(string textProperty, string translation, string typeName, bool initializeId)
        : base(initializeId)
    {
        TextProperty = textProperty;
        _translation = translation;
        InitializeType(typeName);
    }

    [PersistentAttribute]
    public string LanguageCode
    {
        get
        {
            return _languageCode;
        }

        set
        {
            SetPropertyValue(nameof(LanguageCode), value, ref _languageCode);
        }
    }

    /// <summary>
    /// TextProperty and TextTargetType are plain auto-properties, so changes to them raise no
    /// change notification, unlike LanguageCode and Translation.
    /// </summary>
    [PersistentAttribute]
    public string TextProperty { get; set; }

    [PersistentAttribute]
    public string TextTargetType { get; set; }

    [PersistentAttribute]
    public string Translation
    {
        get
        {
            return _translation;
        }

        set
        {
            SetPropertyValue(nameof(Translation), value, ref _translation);
        }
    }

    public struct TextTypes
    {
        public const string Program = "Program";
        public const string Product = "Product";
    }

    public struct Translations
    {
        public struct LanguageCode
        {
            public const string English = "en";
            public const string German = "de";
        }
    }

    /// <summary>
    /// Copies the node through the reflection helper, then passes an array of this node's current
    /// edges to the copy's AddEdge.
    /// </summary>
    public override object Clone()
    {
        var target = BoCreationHelper.TryDeserializeWithReflection(this) as IXNode;
        target.AddEdge(Edges.ToArray());
        return target;
    }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        context.Write(_languageCode);
        context.Write(TextProperty);
        context.Write(TextTargetType);
        context.Write(_translation);
    }

    /// <summary>
    /// Unlike the association version, this setter never compares values: assigning the same
    /// translation again still raises a notification carrying the old value.
    /// </summary>
    protected void SetPropertyValue<T>(string propertyName, T newValue, ref T propertyReference)
    {
        var oldValue = propertyReference;
        propertyReference = newValue;
        NotifyPropertyChanged(oldValue, propertyName);
    }

    private void InitializeType(string typeName)
    {
        NotificationEnabled = false;
        Type = typeName;
        NotificationEnabled = true;
    }
}
