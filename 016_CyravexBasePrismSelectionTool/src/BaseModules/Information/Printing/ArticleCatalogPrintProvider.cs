// ArticleCatalogPrintProvider: the article catalogue section of a product information report (written from InformationHelper,
// which adds it for catalog items of the ReportingArticleCatalog group, and the article-list providers and print objects beside it).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.MedapsArticleListProviders;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.Web;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Text;
using Cyravex.Windows;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing
{
    /// <summary>
    /// Prints the article tree of a catalog item: device types as a new device with their family catalog, ET 200AL with its
    /// IO modules, device families as their variants, any other item from its own catalog; articles with image, fail-safe
    /// mark and, where the shop shows them, prices.
    /// </summary>
    internal class ArticleCatalogPrintProvider : IFixedContentPrintProvider
    {
        /// <summary>
        /// One id serves as both the provider id and the template key for PrintingHelper.
        /// </summary>
        private const string TemplateId = "ArticleCatalog";

        private readonly ICatalogItem _catalogItem;
        private readonly IProductService _productService;
        private readonly ICommercialService _commercialService;
        private readonly ITextProvider<string> _textProvider;
        private readonly IGraphicPresenterService _graphicPresenterService;
        private readonly IConfiguration _configuration;
        private readonly IAppSettings _appSettings;
        private readonly IUrlService _urlService;
        /// <summary>
        /// Optional; when null, the catalog is built without progress reports.
        /// </summary>
        private readonly ICatalogExportReporter _catalogExportReporter;

        public ArticleCatalogPrintProvider(ICatalogItem catalogItem, IProductService productService, ICommercialService commercialService,
            ITextProvider<string> textProvider, IGraphicPresenterService graphicPresenterService, IInfoWaitingPopUpService infoWaitingPopUpService,
            IConfiguration configuration, IAppSettings appSettings, IMlfbFormatterProvider mlfbFormatterProvider, IUrlService urlService,
            ICatalogExportReporter catalogExportReporter = null)
        {
            _catalogItem = catalogItem;
            _productService = productService;
            _commercialService = commercialService;
            _textProvider = textProvider;
            _graphicPresenterService = graphicPresenterService;
            _configuration = configuration;
            _appSettings = appSettings;
            _urlService = urlService;
            _catalogExportReporter = catalogExportReporter;
        }

        public string DefaultReportNameTextId => null;

        public string ProviderId => TemplateId;

        public int Sorting => 9;

        /// <summary>
        /// Both checks ignore their sources, so this section is always offered and always
        /// preselected.
        /// </summary>
        public bool CanPrint(IEnumerable<object> sources) => true;

        public bool IsDefaultSelected(IEnumerable<object> sources) => true;

        /// <summary>
        /// The template path is resolved on the calling thread. The catalog is built on a
        /// thread-pool thread, and because of ConfigureAwait(false) the PrintData may be created
        /// off the calling thread.
        /// </summary>
        public async Task<PrintData> GetPrintData()
        {
            var templatePath = PrintingHelper.GetTemplatePath(_configuration, TemplateId);
            var catalog = await Task.Run(CreateArticleCatalog).ConfigureAwait(false);
            return new PrintData(catalog, TemplateId, templatePath);
        }

        /// <summary>
        /// The checks run in a fixed order: the item with this id wins even if it is also a device
        /// type or family, and a device type wins over a device family. Anything else goes to the
        /// Mdc provider.
        /// </summary>
        private IMedapsArticleListProvider GetArticleListProvider()
        {
            if (_catalogItem.Id == "ET200_AL")
            {
                return new Et200AlMedapsArticleListProvider(_productService, _textProvider, _urlService, _appSettings);
            }

            if (_catalogItem.IsDeviceType)
            {
                return new NewDeviceMedapsArticleListProvider(_productService, _textProvider, _urlService, _appSettings);
            }

            if (_catalogItem.IsDeviceFamily)
            {
                return new VariantsMedapsArticleListProvider(_productService, _textProvider, _urlService, _appSettings);
            }

            return new MdcMedapsArticleListProvider(_productService, _textProvider, _urlService, _appSettings);
        }

        /// <summary>
        /// First the article tree is built and reported as the first 10 percent. Then each article
        /// leaf gets its fail-safe flag, thumbnail and price while progress runs from 10 to 100.
        /// Runs on a background thread via GetPrintData.
        /// </summary>
        private ArticleCatalog CreateArticleCatalog()
        {
            _catalogExportReporter?.UpdateProgress(_textProvider.GetText("ArticleCatalog.Progress.Structure"), 10);
            var entries = GetArticleListProvider().ProduceArticleList(_catalogItem).ToList();

            // The tree is flattened through each leaf's Children, with null Children treated as
            // none. Only article leaves with a number are enriched; other leaves stay as built.
            var articles = entries.DepthFlatten(leaf => leaf.Children ?? new List<ArticleCatalogLeaf>())
                .Where(leaf => leaf.IsArticle && !string.IsNullOrEmpty(leaf.ArticleNumber))
                .ToList();
            // Prices are fetched in one batch with distinct numbers. Null records are dropped, and
            // when several records share an Mlfb the first is kept. A null result becomes an empty
            // dictionary, so no article gets a price.
            var prices = _commercialService.GetCommercialData(articles.Select(leaf => leaf.ArticleNumber).Distinct())
                ?.Where(data => data != null)
                .GroupBy(data => data.Mlfb)
                .ToDictionary(group => group.Key, group => group.First())
                ?? new Dictionary<string, CommercialData>();

            for (var i = 0; i < articles.Count; i++)
            {
                var leaf = articles[i];
                // Property and thumbnail lookups run per leaf, so an article number that appears
                // in several leaves is looked up once for each.
                leaf.IsFailSafe = _productService.GetArticlePropertyValue(leaf.ArticleNumber, "IsFailsafe").AsBool();
                // A missing graphic presenter leaves ImageAsBytes null, and so does an export
                // result that is not a byte array.
                leaf.ImageAsBytes = _graphicPresenterService.GetGraphicPresenter(leaf.ArticleNumber, "Thumbnail")
                    ?.ExportImage(ImageEncoders.Png, ImageExportFormats.Bytes, 96d) as byte[];
                // A price is set only when a record exists, the shop shows prices and a price was
                // found; otherwise Price keeps its value from the list provider.
                if (prices.TryGetValue(leaf.ArticleNumber, out var commercialData) && commercialData.ShowPrice && commercialData.PriceFound)
                {
                    leaf.Price = CurrencyHelper.GetDisplayedPrize(commercialData.Currency, commercialData.Price);
                }

                // Integer arithmetic: with 4 articles, i = 0 gives 10 + 90 / 4 = 32, and i = 3
                // gives 10 + 360 / 4 = 100. With no articles the loop never runs, so there is no
                // division by zero.
                _catalogExportReporter?.UpdateProgress(leaf.ArticleNumber, 10 + 90 * (i + 1) / articles.Count);
            }

            // The price footnote is set only when at least one article ended up with a price;
            // otherwise it stays null.
            return new ArticleCatalog
            {
                CatalogEntries = entries,
                FailSafeText = _textProvider.GetText("ArticleCatalog.FailSafe"),
                ArticleFootNote = _textProvider.GetText("ArticleCatalog.ArticleFootNote"),
                PriceFootNote = articles.Any(leaf => leaf.Price != null) ? _textProvider.GetText("ArticleCatalog.ListPriceFootNote") : null
            };
        }
    }
}
