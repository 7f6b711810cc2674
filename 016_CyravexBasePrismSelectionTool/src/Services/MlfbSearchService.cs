/*
 * Searches articles by a text. Static article numbers are searched first, and configured ones from
 * the XML resources only when the static search found nothing. Results are deduplicated by Mlfb,
 * with members of one article group sorted last and the rest by localized article text. One
 * overload pages the results and reports the total on the first item. The class also delegates
 * normalization to the helper and decides from product properties whether a device type needs an
 * article.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.ValueObjects.Search;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    public class MlfbSearchService : IMlfbSearchService
    {
        private readonly IDeliveryXmlSerializer _deliveryXmlSerializer;
        private readonly IProductDefinitionGraphService _graphService;

        private ILocaleAppComponent LocaleAppComponent { get; }

        private IProductService ProductService { get; }

        private IXmlResourceService XmlResourceService { get; }

        public MlfbSearchService(ILocaleAppComponent localeAppComponent, IProductService productService,
            IXmlResourceService xmlResourceService, IDeliveryXmlSerializer deliveryXmlSerializer,
            IProductDefinitionGraphService graphService)
        {
            LocaleAppComponent = localeAppComponent;
            ProductService = productService;
            XmlResourceService = xmlResourceService;
            _deliveryXmlSerializer = deliveryXmlSerializer;
            _graphService = graphService;
        }

        /// <summary>
        /// Returns 1 for group members and 0 otherwise, so ascending OrderBy puts members after all
        /// non-members.
        /// </summary>
        private int GetSiplusMembershipFlag(string mlfb)
        {
            return ProductService.IsMemberOfArticleGroup(mlfb, "Siplus") ? 1 : 0;
        }

        /// <summary>
        /// Page is 1-based: pageSize 20 and page 3 skip 40 results and take the next 20. Page 1
        /// skips nothing.
        /// </summary>
        public IEnumerable<SearchResult> CompareWithSearchString(string searchText, string familyFilter,
            string deviceTypeFilter, int pageSize, int page, bool ignoresEdition,
            CancellationToken? token)
        {
            var list = MlfbSearchHelper.CompareWithStaticMlfbs(ProductService, searchText, familyFilter,
                    deviceTypeFilter, GetArticleText, ignoresEdition, token)
                .ToList();

            if (!list.Any())
            {
                // The fallback search receives neither the cancellation token nor ignoresEdition.
                list = MlfbSearchHelper
                    .CompareWithConfiguredMlfbs(XmlResourceService, ProductService, _deliveryXmlSerializer,
                        _graphService,
                        searchText,
                        familyFilter, deviceTypeFilter)
                    .ToList();
            }

            // Counted before DistinctBy, so the total includes duplicate Mlfbs.
            var count = list.Count;

            // ThenBy sorts by the text of BaseMlfb when set, otherwise by the Mlfb's own text.
            list = list.DistinctBy(res => res.Mlfb)
                .OrderBy(mlfb => GetSiplusMembershipFlag(mlfb.Mlfb)) // Siplus Artikel nach unten sortieren
                .ThenBy(mlfb => GetArticleText(mlfb.BaseMlfb ?? mlfb.Mlfb))
                .Skip(pageSize * (page - 1))
                .Take(pageSize)
                .ToList();

            // The total is stored only on the first result of the returned page; an empty page
            // carries no total.
            if (count != 0 && list.Count != 0)
            {
                list[0].TotalCount = count;
            }

            return list;
        }

        /// <summary>
        /// Unpaged variant: same search, deduplication and sorting, but no TotalCount is set.
        /// </summary>
        public IEnumerable<SearchResult> CompareWithSearchString(string searchText, string familyFilter,
            string deviceTypeFilter, bool ignoresEdition = false, CancellationToken? token = null)
        {
            var list = MlfbSearchHelper.CompareWithStaticMlfbs(ProductService, searchText, familyFilter,
                    deviceTypeFilter, GetArticleText, ignoresEdition, token)
                .ToList();

            if (!list.Any())
            {
                list = MlfbSearchHelper
                    .CompareWithConfiguredMlfbs(XmlResourceService, ProductService, _deliveryXmlSerializer,
                        _graphService,
                        searchText,
                        familyFilter, deviceTypeFilter)
                    .ToList();
            }

            list = list.DistinctBy(res => res.Mlfb)
                .OrderBy(mlfb => GetSiplusMembershipFlag(mlfb.Mlfb)) // Siplus Artikel nach unten sortieren
                .ThenBy(mlfb => GetArticleText(mlfb.BaseMlfb ?? mlfb.Mlfb))
                .ToList();

            return list;
        }

        /// <summary>
        /// True if either the device family or the device type requires an article. For the device
        /// type, the product-search-specific property is used, and the general property only when
        /// that one is null. Example: family false, search property null, general property true
        /// gives true.
        /// </summary>
        public bool DeviceNeedsArticleForCreation(DeviceType deviceType)
        {
            var needArticleForDeviceCreationDeviceFamily =
                ProductService.GetPropertyValueById(deviceType.DeviceFamily.Name,
                    "NeedArticleForDeviceCreation").AsBool();

            var search = ProductService.GetPropertyValueById(deviceType.Name,
                "NeedArticleForDeviceCreationInProductSearch");
            if (search.IsNull)
            {
                search = ProductService.GetPropertyValueById(deviceType.Name,
                    "NeedArticleForDeviceCreation");
            }

            var needArticleForDeviceCreationProductSearch = search.AsBool();

            return needArticleForDeviceCreationDeviceFamily || needArticleForDeviceCreationProductSearch;
        }

        public string NormalizeIpcMlfb(string ipcMlfb)
        {
            return MlfbSearchHelper.NormalizeIpcMlfb(ipcMlfb);
        }

        public string NormalizeDeviceTypeName(string deviceTypeName)
        {
            return MlfbSearchHelper.NormalizeDeviceTypeName(deviceTypeName);
        }

        public string NormalizeMlfb(string originalMlfb)
        {
            return MlfbSearchHelper.NormalizeMlfb(originalMlfb);
        }

        /// <summary>
        /// Article text is resolved in the current UI culture, so the sort order depends on the
        /// active locale.
        /// </summary>
        private string GetArticleText(string mlfb)
        {
            return ProductService.GetArticleText(mlfb, LocaleAppComponent.CurrentCulture);
        }
    }
}
