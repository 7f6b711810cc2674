/*
 * Holds the four services needed to build ArticleInstanceCompareMetaInfos, so callers pass only
 * the configuration items and flags.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;

internal class ComparisonFactory
{
    private readonly IProductService _productService;
    private readonly ICommercialService _commercialService;
    private readonly ITextProvider<string> _programTextProvider;
    private readonly ILocaleAppComponent _localeAppComponent;

    public ComparisonFactory(IProductService productService, ICommercialService commercialService,
        ITextProvider<string> programTextProvider, ILocaleAppComponent localeAppComponent)
    {
        _productService = productService;
        _commercialService = commercialService;
        _programTextProvider = programTextProvider;
        _localeAppComponent = localeAppComponent;
    }

    public ArticleInstanceCompareMetaInfos ProduceMetaInfos(IList<DcUpsConfigurationItem> configurationItems,
        bool showPmdValues, bool forPdfExport = false)
    {
        // The arguments are not in parameter order: forPdfExport fills the isMetaInfoForPdfExport
        // slot ahead of showPmdValues. compareDifferentArticleGroups is always true here.
        return new ArticleInstanceCompareMetaInfos(configurationItems, _productService, _localeAppComponent,
            _programTextProvider, _commercialService, forPdfExport, showPmdValues, true);
    }
}
