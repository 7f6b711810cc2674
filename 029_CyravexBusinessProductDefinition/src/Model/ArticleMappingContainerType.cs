/*
 * Article mapping container kinds; AccessoryMatrix, the first, is the zero default.
 */
namespace Cyravex.Business.ProductDefinition.Model
{
    public enum ArticleMappingContainerType
    {
        AccessoryMatrix,
        Slots,
        OpenerRules,
        MainModuleSizes
    }
}
