/*
 * Input element that tags an article-mapping container with its container type. The name-and-type
 * constructor stores that type, while the typeName/initializeId constructor leaves it at the
 * enum's default value.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Business.ProductDefinition.Model.AccessoryMatrix;

public class ArticleMappingContainer : InputElement
{
    public ArticleMappingContainer(string name, string typeName, bool initializeId)
        : base(name, typeName, initializeId)
    {
    }

    public ArticleMappingContainer(string name, ArticleMappingContainerType articleMappingContainerType)
        : base(name)
    {
        ArticleMappingContainerType = articleMappingContainerType;
    }

    [PersistentAttribute]
    public ArticleMappingContainerType ArticleMappingContainerType { get; set; }
}
