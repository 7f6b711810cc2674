/*
 * Graph edge between article-mapping elements that persists the name of one associated value. Both
 * constructors set shared aggregation. The name setter raises a change notification only while
 * notifications are enabled, and otherwise writes the field silently.
 */
using Cyravex.Business.ProductDefinition.Model.Associations;

namespace Cyravex.Business.ProductDefinition.Model.AccessoryMatrix;

public class ArticleMappingConnection : IdentifiableAssociation
{
    private string _associatedValueName;

    public ArticleMappingConnection()
    {
        Aggregation = Graph.AggregationType.Shared;
    }

    public ArticleMappingConnection(string typeName, bool initializeId)
        : base(typeName, initializeId)
    {
        Aggregation = Graph.AggregationType.Shared;
    }

    [PersistentAttribute]
    public string AssociatedValueName
    {
        get
        {
            return _associatedValueName;
        }

        set
        {
            if (NotificationEnabled)
            {
                SetPropertyValue(nameof(AssociatedValueName), value, ref _associatedValueName);
            }
            else
            {
                _associatedValueName = value;
            }
        }
    }
}
