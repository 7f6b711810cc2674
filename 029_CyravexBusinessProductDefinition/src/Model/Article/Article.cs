/*
 * Article node holding an order number (Mlfb) with a restorable default, display text, type, sort
 * position and a Count kept in the node's string-keyed value store. Setting DefaultMlfb also
 * renames the node and overwrites the current Mlfb. ResetValue copies the default back after the
 * Mlfb has been changed. Binary persistence goes through the deserializing constructor and
 * Serialize, which read and write the five fields in the same order after the base data.
 */
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;
using System;
using System.Diagnostics;
using System.Globalization;

namespace Cyravex.Business.ProductDefinition.Model.Article;

[DebuggerDisplay("Article, Mlfb={Mlfb}, Text={Text}, Count={Count}, Id={Id}, ArticleType={ArticleType}")]
public class Article : DeliveryElement, IArticle, IBusinessObject, ISorting
{
    private ArticleTypes _articleType;
    private string _defaultMlfb;
    private string _mlfb;
    private int _sorting;
    private string _text;

    /// <summary>
    /// Reads the fields in exactly the order Serialize writes them, so adding or reordering a field
    /// means changing both places.
    /// </summary>
    public Article(IDeserializationContext context)
        : base(context)
    {
        _articleType = context.ReadEnum<ArticleTypes>();
        _defaultMlfb = context.ReadString();
        _mlfb = context.ReadString();
        _sorting = context.ReadInt();
        _text = context.ReadString();
    }

    public Article()
        : base(string.Empty)
    {
    }

    public Article(string typeName, bool initializeId)
        : base(string.Empty, typeName, initializeId)
    {
    }

    /// <summary>
    /// DefaultMlfb's setter already sets Name and Mlfb, so the article starts with its current and
    /// default numbers equal.
    /// </summary>
    public Article(string mlfb, string text, ArticleTypes articleType)
        : base(mlfb)
    {
        DefaultMlfb = mlfb;
        Mlfb = mlfb;
        Text = text;
        ArticleType = articleType;
    }

    [PersistentAttribute]
    public ArticleTypes ArticleType
    {
        get
        {
            return _articleType;
        }

        set
        {
            SetPropertyValue(nameof(ArticleType), value, ref _articleType);
        }
    }

    /// <summary>
    /// Count has no field of its own. It is stored as an invariant-culture string under the key
    /// "Count" in the node's indexer, so 12 is stored as "12" and read back through
    /// Convert.ToInt32, which gives 0 for a null entry.
    /// </summary>
    [Variable]
    public int Count
    {
        get
        {
            return Convert.ToInt32(this["Count"]);
        }

        set
        {
            this["Count"] = value.ToString(CultureInfo.InvariantCulture);
        }
    }

    [PersistentAttribute]
    public string DefaultMlfb
    {
        get
        {
            return _defaultMlfb;
        }

        set
        {
            // Order matters here: the default is stored first, then the node name and the current
            // Mlfb follow it, so any earlier change to Mlfb is overwritten.
            SetPropertyValue(nameof(DefaultMlfb), value, ref _defaultMlfb);
            Name = value;
            Mlfb = value;
        }
    }


    /// <summary>
    /// Plain auto-property with no change notification; neither Serialize nor the deserializing
    /// constructor carries it.
    /// </summary>
    public int ProposedOrderQuantity { get; set; }

    [Variable]
    [PersistentAttribute(false)]
    public string Mlfb
    {
        get
        {
            return _mlfb;
        }

        set
        {
            SetPropertyValue(nameof(Mlfb), value, ref _mlfb);
        }
    }

    [PersistentAttribute]
    public int Sorting
    {
        get
        {
            return _sorting;
        }

        set
        {
            SetPropertyValue(nameof(Sorting), value, ref _sorting);
        }
    }

    [PersistentAttribute]
    public string Text
    {
        get
        {
            return _text;
        }

        set
        {
            SetPropertyValue(nameof(Text), value, ref _text);
        }
    }

    public void ResetToUserOrDefault()
    {
        ResetValue();
    }

    /// <summary>
    /// Undoes a changed Mlfb: with default "A" and current "B", this sets Mlfb back to "A" through
    /// the notifying setter.
    /// </summary>
    public void ResetValue()
    {
        Mlfb = DefaultMlfb;
    }

    /// <summary>
    /// String constants naming article properties.
    /// </summary>
    public struct PropertiesKeys
    {
        public const string Delivery = "Delivery";
        public const string Description = "Description";
        public const string Id = "Id";
        public const string DefaultMlfb = "DefaultMlfb";
        public const string Mlfb = "Mlfb";
        public const string Name = "Name";
        public const string OldMlfb = "OldMlfb";
        public const string Text = "Text";
        public const string Type = "Type";
        public const string DefinedInProductFamily = "DefinedInProductFamily";
        public const string Selected = "Selected";
        public const string TextId = "TextId";
        public const string ArticleType = "ArticleType";
    }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        context.Write(_articleType);
        context.Write(_defaultMlfb);
        context.Write(_mlfb);
        context.Write(_sorting);
        context.Write(_text);
    }

    public override string ToString()
    {
        return Mlfb;
    }
}
