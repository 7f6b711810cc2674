/*
 * Fills an IPC catalog with display prices and price notes, and does nothing unless the commercial
 * service reports a mall sign-in. The price mode from the app settings picks both the note text
 * and the price heading. Accessories and preconfigured IPCs are article trees that are flattened
 * before pricing. IPC data is priced in two passes, system components first and then variants.
 * Each pass makes one commercial-data call for its whole batch of order numbers, then matches the
 * returned records back to items by Mlfb.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Collections;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Collectors
{
    public class IpcPriceCollector : IIpcPriceCollector
    {
        private const string SpecialPriceAgreement = "SpecialPriceAgreement";
        private const string ListPriceFootNote = "ArticleCatalog.ListPriceFootNote";
        private const string ListPriceFootNoteSpa = "ArticleCatalog.ListPriceFootNote.SpecialPriceAgreement";
        private const string CustomerPriceFootNote = "ArticleCatalog.CustomerPriceFootNote";
        private const string CustomerPriceFootNoteSpa = "ArticleCatalog.CustomerPriceFootNote.SpecialPriceAgreement";
        private const string PriceHeader = "ArticleCatalog.PriceHeader";
        private const string CustomerPriceHeader = "ArticleCatalog.CustomerPriceHeader";
        private const string PriceNotFound = "Order.MasterView.PriceNotFound";
        private readonly ICommercialService _commercialService;
        private readonly IAppSettings _appSettings;
        private readonly ITextProvider<string> _textProvider;

        public IpcPriceCollector(ICommercialService commercialService, IAppSettings appSettings, ITextProvider<string> textProvider)
        {
            _commercialService = commercialService;
            _appSettings = appSettings;
            _textProvider = textProvider;
        }

        public async Task CollectAsync(IpcCatalog ipcCatalog)
        {
            // Without a mall sign-in the method returns before writing anything, so the catalog
            // keeps its disclaimer, price type and item prices as they were.
            var isSignedInToMall = _commercialService.IsSignedInToMall();
            if (!isSignedInToMall)
            {
                return;
            }
            var mode = _appSettings.PriceMode;
            ipcCatalog.PriceDisclaimer = PriceDisclaimer(mode);
            ipcCatalog.PriceType = PriceType(mode);
            if (ipcCatalog.Accessories != null)
            {
                await PricesForArticlesAsync(ipcCatalog.Accessories).ConfigureAwait(false);
            }
            if (ipcCatalog.PreconfiguredIpcs != null)
            {
                await PricesForArticlesAsync(ipcCatalog.PreconfiguredIpcs).ConfigureAwait(false);
            }
            if (ipcCatalog.IpcData != null)
            {
                await PricesForIpcDataAsync(ipcCatalog.IpcData).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Builds the price note from a localized format string. List-price texts take the region
        /// as argument 0. Customer-price texts take the company name as argument 0 and the region
        /// as argument 1. The special-price-agreement variants add the agreement value as the last
        /// argument, and are used only when that setting is not null or empty.
        /// </summary>
        private string PriceDisclaimer(PriceMode mode)
        {
            // The region code is upper-cased before formatting, so a value such as "de" appears as
            // "DE".
            var regionShort = _commercialService.GetMallRegion().ToUpper();
            if (mode == PriceMode.ListPrice)
            {
                if(!string.IsNullOrEmpty(_appSettings.SpecialPriceAgreement))
                {
                    return string.Format(_textProvider.GetText(ListPriceFootNoteSpa),
                        regionShort,
                        _appSettings.SpecialPriceAgreement);
                }
                return string.Format(_textProvider.GetText(ListPriceFootNote), regionShort);
            }
            // Any mode other than ListPrice falls through to the customer-price texts.
            if(!string.IsNullOrEmpty(_appSettings.SpecialPriceAgreement))
            {
                return string.Format(_textProvider.GetText(CustomerPriceFootNoteSpa),
                    _commercialService.GetDisplayCompanyName(),
                    regionShort,
                    _appSettings.SpecialPriceAgreement);
            }
            return string.Format(_textProvider.GetText(CustomerPriceFootNote),
                _commercialService.GetDisplayCompanyName(),
                regionShort);
        }

        private string PriceType(PriceMode mode)
        {
            return _textProvider.GetText(mode == PriceMode.ListPrice
                ? PriceHeader
                : CustomerPriceHeader);
        }

        /// <summary>
        /// Prices every node of the article trees, including children at any depth, with a single
        /// commercial-data request.
        /// </summary>
        private async Task PricesForArticlesAsync(IEnumerable<IpcArticleTreeItem> articles)
        {
            // A null Children is treated as no children. The flattened list is materialized so it
            // can be enumerated twice, once for the request and once for the loop.
            var flattenArticles = articles.BreadthFlatten(leaf => leaf.Children ?? Enumerable.Empty<IpcArticleTreeItem>()).ToList();

            var mlfbs = flattenArticles.Where(item => !string.IsNullOrEmpty(item.Mlfb)).Select(item => item.Mlfb);
            var commercialData = await CommercialDataAsync(mlfbs)
                .ConfigureAwait(false);

            foreach (var article in flattenArticles.Where(item => !string.IsNullOrEmpty(item?.Mlfb)))
            {
                // If several records share an Mlfb, the first one wins. Articles that share an
                // Mlfb all receive the same price text.
                var commercial = commercialData.FirstOrDefault(commercial => commercial.Mlfb == article.Mlfb);
                // An article with no matching record keeps whatever Price it already had.
                if (commercial == null)
                {
                    continue;
                }
                if (!commercial.PriceFound)
                {
                    article.Price = _textProvider.GetText(PriceNotFound);
                }
                else
                {
                    // A found price is shown only when ShowPrice is set; otherwise the localized
                    // price-on-request text is used.
                    article.Price = commercial.ShowPrice
                        ? CurrencyHelper.GetDisplayedPrize(commercial.Currency, commercial.Price, false, false, false)
                        : _textProvider.GetText("Order.MasterView.PrizeOnRequest");
                }
            }
        }

        private async Task PricesForIpcDataAsync(IReadOnlyCollection<IpcData> ipcData)
        {
            // System components are priced through the article-tree path, so their child nodes are
            // priced too. Variants are priced afterwards in a separate request.
            await PricesForArticlesAsync(ipcData.SelectMany(ipc => ipc.SystemComponents)).ConfigureAwait(false);
            await PricesForIpcVariantsAsync(ipcData).ConfigureAwait(false);
        }

        /// <summary>
        /// Preferred variants and the basic variant of each IPC are priced with one shared request.
        /// Unlike articles, there is no PriceFound check here: a matched record always produces
        /// either a formatted price or the price-on-request text.
        /// </summary>
        private async Task PricesForIpcVariantsAsync(IReadOnlyCollection<IpcData> ipcData)
        {
            var ipcVariants = new List<IpcVariant>();
            ipcVariants.AddRange(ipcData.SelectMany(ipc => ipc.PreferredVariants));
            ipcVariants.AddRange(ipcData.Select(ipc => ipc.BasicVariant));

            var commercialData = await CommercialDataAsync(ipcVariants.Select(v => v.Mlfb)).ConfigureAwait(false);

            // Null variants and variants with an empty Mlfb are skipped. Variants without a
            // matching record keep their existing Price.
            foreach (var article in ipcVariants.Where(variant => !string.IsNullOrEmpty(variant?.Mlfb)))
            {
                var commercial = commercialData.FirstOrDefault(commercial => commercial.Mlfb == article.Mlfb);
                if (commercial == null)
                {
                    continue;
                }
                article.Price = commercial.ShowPrice
                    ? CurrencyHelper.GetDisplayedPrize(commercial.Currency, commercial.Price, false, false, false)
                    : _textProvider.GetText("Order.MasterView.PrizeOnRequest");
            }
        }

        /// <summary>
        /// The service result is copied into a list so the repeated FirstOrDefault lookups in the
        /// loops enumerate it only once.
        /// </summary>
        private async Task<IList<CommercialData>> CommercialDataAsync(IEnumerable<string> mlfbs)
        {
            return (await _commercialService.GetCommercialDataAsync(mlfbs).ConfigureAwait(false)).ToList();
        }
    }
}
