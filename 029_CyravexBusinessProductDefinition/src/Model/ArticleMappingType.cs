/*
 * Two article mapping kinds, M and A; M is the zero default.
 */
namespace Cyravex.Business.ProductDefinition.Model
{
    public enum ArticleMappingType
    {
        M,
        A
    }
}
