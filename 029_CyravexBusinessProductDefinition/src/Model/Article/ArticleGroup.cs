/*
 * Input element that groups articles and has a persisted sort position, which the deserializing
 * constructor reads back in the order Serialize writes it.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;
using System.Linq;

namespace Cyravex.Business.ProductDefinition.Model.Article;

public class ArticleGroup : InputElement, ISorting
{
    private int _sorting;

    public ArticleGroup(string name)
        : base(name)
    {
    }

    public ArticleGroup(IDeserializationContext context)
        : base(context)
    {
        _sorting = context.ReadInt();
    }

    public ArticleGroup(string name, string typeName, bool initializeId)
        : base(name, typeName, initializeId)
    {
    }

    /// <summary>
    /// True when the first node of the first incoming edge is the ProductDefinition. First throws
    /// when the group has no incoming edge, so read this only on attached groups.
    /// </summary>
    public bool IsRoot => GetIncomingEdges().First().Nodes.First() is ProductDefinition;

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

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        context.Write(_sorting);
    }
}
