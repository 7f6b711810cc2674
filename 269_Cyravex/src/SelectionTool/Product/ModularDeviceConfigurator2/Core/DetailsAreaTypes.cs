/*
 * Three details area kinds; ArticleSummary is 0 and thus the default.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public enum DetailsAreaTypes
    {
        ArticleSummary,
        ArticleProperties,
        CheckArea
    }
}
