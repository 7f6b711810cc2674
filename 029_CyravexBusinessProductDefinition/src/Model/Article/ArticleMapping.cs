/*
 * Input element holding a description, an Mlfb pattern string, a mapping type, a sort order, a
 * loose-article flag and an optional number of openers. Every persisted property raises a change
 * notification through the base setter. Binary persistence reads and writes the six fields in one
 * fixed order after the base data, so both methods must change together.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;
using System.Diagnostics;

namespace Cyravex.Business.ProductDefinition.Model.Article;

[DebuggerDisplay("Description={Description}, ArticleMappingType={ArticleMappingType}, MlfbRegex={MlfbRegex}, SortOrder={SortOrder}")]
public class ArticleMapping : InputElement
{
    private ArticleMappingType _articleMappingType;

    private bool _isLooseArticle;
    private string _mlfbRegex;
    private int _numberOfOpeners;

    /// <summary>
    /// Records whether NumberOfOpeners was given; without it, a stored 0 could not be told apart
    /// from an unset count.
    /// </summary>
    private bool _numberOfOpenersSpecified;
    private int _sortOrder;

    /// <summary>
    /// The field order mirrors Serialize exactly: type, loose flag, pattern, openers, openers flag,
    /// sort order.
    /// </summary>
    public ArticleMapping(IDeserializationContext context)
        : base(context)
    {
        _articleMappingType = context.ReadEnum<ArticleMappingType>();
        _isLooseArticle = context.ReadBool();
        _mlfbRegex = context.ReadString();
        _numberOfOpeners = context.ReadInt();
        _numberOfOpenersSpecified = context.ReadBool();
        _sortOrder = context.ReadInt();
    }

    public ArticleMapping(string name, string typeName, bool initializeId)
        : base(name, typeName, initializeId)
    {
    }

    /// <summary>
    /// Uses the base parameterless constructor and leaves NumberOfOpeners at 0 with
    /// NumberOfOpenersSpecified false.
    /// </summary>
    public ArticleMapping(string description, string mlfbRegex, int sortOrder, ArticleMappingType articleMappingType)
    {
        Description = description;
        MlfbRegex = mlfbRegex;
        ArticleMappingType = articleMappingType;
        SortOrder = sortOrder;
    }

    /// <summary>
    /// Runs the four-argument constructor first, then stores the opener count and marks it as
    /// given, so a 0 passed here still counts as specified.
    /// </summary>
    public ArticleMapping(string description, string mlfbRegex, int sortOrder, ArticleMappingType articleMappingType, int numberOfOpeners)
        : this(description, mlfbRegex, sortOrder, articleMappingType)
    {
        NumberOfOpeners = numberOfOpeners;
        NumberOfOpenersSpecified = true;
    }


    [PersistentAttribute]
    public ArticleMappingType ArticleMappingType
    {
        get
        {
            return _articleMappingType;
        }

        set
        {
            SetPropertyValue(nameof(ArticleMappingType), value, ref _articleMappingType);
        }
    }

    [PersistentAttribute]
    public bool IsLooseArticle
    {
        get
        {
            return _isLooseArticle;
        }

        set
        {
            SetPropertyValue(nameof(IsLooseArticle), value, ref _isLooseArticle);
        }
    }

    [PersistentAttribute]
    public string MlfbRegex
    {
        get
        {
            return _mlfbRegex;
        }

        set
        {
            SetPropertyValue(nameof(MlfbRegex), value, ref _mlfbRegex);
        }
    }

    [PersistentAttribute]
    public int NumberOfOpeners
    {
        get
        {
            return _numberOfOpeners;
        }

        set
        {
            SetPropertyValue(nameof(NumberOfOpeners), value, ref _numberOfOpeners);
        }
    }

    [PersistentAttribute]
    public bool NumberOfOpenersSpecified
    {
        get
        {
            return _numberOfOpenersSpecified;
        }

        set
        {
            SetPropertyValue(nameof(NumberOfOpenersSpecified), value, ref _numberOfOpenersSpecified);
        }
    }

    [PersistentAttribute]
    public int SortOrder
    {
        get
        {
            return _sortOrder;
        }

        set
        {
            SetPropertyValue(nameof(SortOrder), value, ref _sortOrder);
        }
    }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        context.Write(_articleMappingType);
        context.Write(_isLooseArticle);
        context.Write(_mlfbRegex);
        context.Write(_numberOfOpeners);
        context.Write(_numberOfOpenersSpecified);
        context.Write(_sortOrder);
    }

    /// <summary>
    /// Joins the description and the pattern with a colon: "Left" and "^AB.*" give "Left: ^AB.*".
    /// </summary>
    public override string ToString()
    {
        return Description + ": " + MlfbRegex;
    }
}
