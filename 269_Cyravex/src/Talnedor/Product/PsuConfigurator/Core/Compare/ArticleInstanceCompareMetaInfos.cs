/*
 * Builds the compare metadata for DC UPS configurations. The public constructor first has the
 * helper extract articles from the configuration items. It then chains to the private constructor,
 * which turns each article into a CatalogItem for the base class and stores the article list and
 * services. The PDF-export flag and the configuration items are assigned only after that chained
 * constructor has run. CompareArticleItems narrows the stored articles to those whose Mlfb still
 * has a matching entry in the base CompareItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Helper;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;

public class ArticleInstanceCompareMetaInfos : CompareMetaInfos
{
    private readonly IEnumerable<Article> _compareArticleItems;
    public IProductService ProductService { get; }
    public ILocaleAppComponent AppComponent { get; }
    public ITextProvider<string> TextProvider { get; }
    public ICommercialService CommercialService { get; }

    public IList<DcUpsConfigurationItem> ConfigurationItems { get; }

    public bool ShowPmdValues { get; }

    public bool IsMetaInfoForPdfExport { get; }


    /// <summary>
    /// Evaluated on each enumeration, so it reflects CompareItems at that moment; an article is
    /// kept when any compare item shares its Mlfb, so articles with duplicate Mlfbs are all kept
    /// together.
    /// </summary>
    public IEnumerable<Article> CompareArticleItems =>
        _compareArticleItems.Where(a => CompareItems.Any(ci => ci.Mlfb == a.Mlfb));

    private ArticleInstanceCompareMetaInfos(IList<Article> articles, IProductService productService,
        ILocaleAppComponent localeAppComponent, ITextProvider<string> textProvider,
        ICommercialService commercialService, bool showPmdValues, bool compareDifferentArticleGroups)
        : base(articles.Select(a => new CatalogItem(a.Mlfb, string.Empty, a.Type, "Article")).ToList(),
            compareDifferentArticleGroups)
    {
        _compareArticleItems = articles;
        ShowPmdValues = showPmdValues;
        ProductService = productService;
        AppComponent = localeAppComponent;
        TextProvider = textProvider;
        CommercialService = commercialService;
    }

    public ArticleInstanceCompareMetaInfos(IList<DcUpsConfigurationItem> configurationItems,
        IProductService productService,
        ILocaleAppComponent appComponent, ITextProvider<string> textProvider,
        ICommercialService commercialService, bool isMetaInfoForPdfExport, bool showPmdValues,
        bool compareDifferentArticleGroups)
        : this(
            DcUpsTechnicalCompareHelper.ExtractArticlesFromConfigurationItems(configurationItems,
                    isMetaInfoForPdfExport)
                .ToList(), productService, appComponent,
            textProvider, commercialService, showPmdValues, compareDifferentArticleGroups)

    {
        // Assigned here rather than in the private constructor because only this overload receives
        // configuration items.
        IsMetaInfoForPdfExport = isMetaInfoForPdfExport;
        ConfigurationItems = configurationItems;
    }
}
