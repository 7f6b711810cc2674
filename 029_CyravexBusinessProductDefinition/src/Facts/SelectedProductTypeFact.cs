/*
 * Rule fact wrapping the selected product type Group, which is fixed at construction through the
 * primary constructor.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Facts;

public class SelectedProductTypeFact(Group productType) : IFact
{
    public Group ProductType { get; } = productType;
}
