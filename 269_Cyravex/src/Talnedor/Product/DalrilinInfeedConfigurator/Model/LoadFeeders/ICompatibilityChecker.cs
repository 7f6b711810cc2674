/*
 * Yes-or-no checks on an article or a size string, covering compatibility, separate layout, 80
 * percent derating, S0-only compatibility and link modules.
 */
using Cyravex.Business.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;
internal interface ICompatibilityChecker
{
    bool IsCompatibleArticle(IArticle article);
    bool IsCompatibleSize(string size);
    bool RequiresSeparateLayout(IArticle article);
    bool RequiresDerating80Percent(IArticle article);
    bool IsCompatibleWithS0OnlyArticle(IArticle article);
    bool IsArticleWithLinkModule(IArticle article);
}
