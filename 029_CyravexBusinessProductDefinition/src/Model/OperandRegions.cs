/*
 * Eight regions an operand can refer to, from Option at 0 to Price at 7.
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum OperandRegions
{
    Option,
    Group,
    Article,
    ArticleGroup,
    ConstantValue,
    ProductType,
    OrderedArticleCount,
    Price
}
