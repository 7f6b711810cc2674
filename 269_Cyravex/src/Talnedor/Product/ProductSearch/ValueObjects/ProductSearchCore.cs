/*
 * Runs a product search that prefers the online catalogue service and falls back to a local MLFB
 * search. GetSearchResult first checks the page number and the internet connection. When offline
 * it goes straight to the local search. When online it builds a query URL from the term, page, UI
 * language, selected device type and, with smart sorting, a summary of the cart. It fetches the
 * result, drops items with no allowed device type, and uses the local search only if the fetch
 * yields no data. The local path times itself and may reorder items against the cart. Both paths
 * return a SearchContext tagged with the source that produced it.
 */
using Cyravex.TstCloud.Business.Web.Models;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.data.AI;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects.Search;
using Cyravex.Base.Web;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Business.Filters.Helper;
using Cyravex.SelectionTool.Product.ProductSearch.ValueObjects;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Cyravex.State;
using Cyravex.Text;
using Cyravex.TstCloud.Business.ProjectionEntities;
using Cyravex.TstCloud.Business.Web.Helpers;
using Cyravex.TstCloud.Business.Web.Models.Search;
using Cyravex.Windows.Clipboard;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.ProductSearch.ValueObjects
{
    /// <summary>
    /// Besides the search itself, exposes its injected services as read-only properties; only the
    /// connection service and app settings are kept private.
    /// </summary>
    internal class ProductSearchCore
    {
        /// <summary>
        /// Number of matches requested per page from the local MLFB search.
        /// </summary>
        public const int OfflinePageSize = 15;
        /// <summary>
        /// Query fragments joined in order: only the first starts with "?", so the search term must
        /// stay the first parameter in the built URL.
        /// </summary>
        private const string SearchTermParameter = "?searchTerm=";
        private const string PageParameter = "&page=";
        private const string LanguageCodeParameter = "&languageCode=";
        private const string SelectedDeviceTypeId = "&selectedDeviceTypeId=";
        private const string ConfigurationParameter = "&conf=";
        private readonly IAppSettings _appSettings;
        private readonly IConnectionService _connectionService;

        public ProductSearchCore(Project currentProject, IProductService productService, ILocaleAppComponent localeAppComponent, ILocaleTextService localeTextService, IMessenger messenger,
            INavigationManager navigationManager, IMlfbSearchService mlfbSearchService, ISolutionGraph solutionGraph, IClipboard clipboardService,
            ITextProvider<string> textProvider, IStatisticsService statisticsService, IEnvironmentService environmentService, IHttpService httpService, ICommercialService commercialService,
            IAppSettings appSettings, IFeatureService featureService, IConnectionService connectionService, IUrlService urlService)
        {
            _appSettings = appSettings;
            CurrentProject = currentProject;
            Messenger = messenger;
            NavigationManager = navigationManager;
            MlfbSearchService = mlfbSearchService;
            SolutionGraph = solutionGraph;
            ProductService = productService;
            LocaleAppComponent = localeAppComponent;
            LocaleTextService = localeTextService;
            ClipboardService = clipboardService;
            TextProvider = textProvider;
            StatisticsService = statisticsService;
            EnvironmentService = environmentService;
            HttpService = httpService;
            CommercialService = commercialService;
            FeatureService = featureService;
            UrlService = urlService;
            _connectionService = connectionService;
        }

        public IClipboard ClipboardService { get; }

        public ICommercialService CommercialService { get; }
        public IFeatureService FeatureService { get; }
        public IEnvironmentService EnvironmentService { get; }
        public IHttpService HttpService { get; }

        public Project CurrentProject { get; set; }

        public ILocaleAppComponent LocaleAppComponent { get; }

        public ILocaleTextService LocaleTextService { get; }

        public IMessenger Messenger { get; }

        public IMlfbSearchService MlfbSearchService { get; }

        public INavigationManager NavigationManager { get; }

        public IProductService ProductService { get; }

        public ISolutionGraph SolutionGraph { get; }

        public IStatisticsService StatisticsService { get; }

        public ITextProvider<string> TextProvider { get; }

        public IUrlService UrlService { get; }

        /// <summary>
        /// Example: term "abc", page 2 and a German UI give
        /// ".../Api/Search/Search?searchTerm=abc&amp;page=2&amp;languageCode=de&amp;selectedDeviceTypeId=&lt;id&gt;",
        /// followed by the "&amp;conf=" part when smart sorting is on.
        /// </summary>
        private string CreateGetAdvancedSearchResultUrl(string searchTerm, int page, Device? selectedDevice)
        {
            var pageParam = PageParameter + page.ToString();
            var languageParam = LanguageCodeParameter + LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName;
            // Encoding keeps spaces, "&" or "?" inside the user's term from splitting or
            // corrupting the query string.
            var encodedSearchTerm = WebUrlHelper.EncodeUrl(searchTerm);

            var configurationParam = GetConfigurationParam();

            // With no selected device the null-conditional yields null, which concatenates as an
            // empty string, so the parameter name is still sent with an empty value.
            return UrlService.GetTstCloudUrl("Api/Search/Search") + SearchTermParameter + encodedSearchTerm + pageParam + languageParam + SelectedDeviceTypeId + selectedDevice?.DeviceTypeId + configurationParam;
        }

        /// <summary>
        /// Returns null when there is no response or it carries no DataContent; GetSearchResult
        /// treats that null as the signal to fall back to the local search.
        /// </summary>
        private SearchContext? GetAdvancedSearchResult(string url)
        {
            var response = HttpService.Get<WebResponseBase<AdvancedSearchResult>>(url, null);
            if (response?.DataContent != null)
            {
                return new SearchContext(SearchSources.TstCloud)
                {
                    SearchResult = response.DataContent
                };
            }

            return null;
        }

        /// <summary>
        /// Requests one page of OfflinePageSize local matches and classifies each id as a device
        /// family, device type or article, with a family match taking precedence. Articles are kept
        /// only if at least one of their device types passes the catalog feature filter.
        /// </summary>
        private SearchContext GetBasicSearchResult(string searchTerm, string familyFilter, string deviceTypeFilter, int page)
        {
            var offlineResult = MlfbSearchService.CompareWithSearchString(searchTerm, familyFilter, deviceTypeFilter, OfflinePageSize, page, false).ToList();
            var searchResult = new AdvancedSearchResult()
            {
                SearchTerm = searchTerm,
                SearchResultItems = new List<AdvancedSearchResultItem>(),
            };

            // With no matches the context carries an empty item list and TotalCount keeps its
            // default.
            if (!offlineResult.Any())
            {
                return new SearchContext(SearchSources.Tst)
                {
                    SearchResult = searchResult
                };
            }

            // The total is read from the first entry only. Articles skipped below are not
            // subtracted, so a page can hold fewer than 15 items while the total stays unchanged.
            searchResult.TotalCount = offlineResult[0].TotalCount;

            var currentCultureInfo = LocaleAppComponent.CurrentCulture;
            // Both lookups are built once per call as hash sets, so classifying each result is a
            // constant-time check.
            var deviceTypeIds = ProductService.GetAllDeviceTypeIds(EditionsFilterMode.All).ToHashSet();
            var deviceFamilyNames = ProductService.GetAllDeviceFamilies().Select<DeviceFamily, string>(df => df.Name).ToHashSet();

            foreach (var result in offlineResult.Select(sr => sr))
            {
                var id = result.Mlfb;
                var name = ProductService.GetArticleText(id, currentCultureInfo);
                var type = "Article";
                List<string>? deviceTypeNamesList = null;
                var devices = new List<string>();

                if (deviceFamilyNames.Contains(id))
                {
                    type = "DeviceFamily";
                }
                else if (deviceTypeIds.Contains(id))
                {
                    type = "DeviceType";
                }
                else
                {
                    // Only articles reach this filter; an article with no allowed device type is
                    // left out of the page entirely.
                    devices = ProductService.GetDeviceTypeIdsForArticle(id, EditionsFilterMode.Use).Where(deviceType => CatalogFeatureFilterHelper.IsAllowedCatalogItem(id, deviceType, ProductService, FeatureService)).ToList();
                    if (!devices.Any())
                    {
                        continue;
                    }

                    deviceTypeNamesList = devices.Select(deviceType => ProductService.GetDeviceTypeText(deviceType, currentCultureInfo)).ToList();
                }

                // Families and device types carry an empty device list, since the list is only
                // filled in the article branch.
                var searchResultItem = new AdvancedSearchResultItem
                {
                    Id = id,
                    Name = name,
                    Type = type,
                    ImageUrl = null,
                    DeviceTypes = devices,
                    DeviceTypeNamesList = deviceTypeNamesList
                };

                searchResult.SearchResultItems.Add(searchResultItem);
            }

            return new SearchContext(SearchSources.Tst)
            {
                SearchResult = searchResult
            };
        }

        /// <summary>
        /// Only the local search is timed. Reordering runs after the stopwatch stops, so sorting
        /// time is not included in Duration.
        /// </summary>
        private SearchContext GetBasicSearchResultWithTime(string searchTerm, string deviceFamily, string deviceType, int page)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            var searchResult = GetBasicSearchResult(searchTerm, deviceFamily, deviceType, page);

            stopwatch.Stop();
            searchResult.SearchResult.Duration = stopwatch.ElapsedMilliseconds;
            ReorderResults(searchResult);

            return searchResult;
        }

        /// <summary>
        /// Returns an empty string when smart sorting is off, which leaves the URL without a conf
        /// parameter.
        /// </summary>
        private string GetConfigurationParam()
        {
            if (!_appSettings.UseSmartSorting)
            {
                return string.Empty;
            }

            // Counts cart articles with a positive proposed quantity, excluding OrderDelta
            // entries, and groups them by MLFB.
            var devices = SolutionGraph.GetIdentifiables<Article>().Where(a => a is not OrderDelta && a.ProposedOrderQuantity > 0).GroupBy(a => a.Mlfb).ToList();

            // Sends at most 10 groups, taken in the order GroupBy first meets each MLFB. For
            // example, two articles "A" and one "B" give "A,2;B,1" before encoding.
            var configurationParamValue = string.Join(";", devices.Take(10).Select(g => $"{g.Key},{g.Count()}"));
            var encodedConfiguration = WebUrlHelper.EncodeUrl(configurationParamValue);

            return ConfigurationParameter + encodedConfiguration;
        }

        /// <summary>
        /// Pages are 1-based and default to 1; zero or a negative page throws ArgumentException
        /// before any lookup.
        /// </summary>
        public SearchContext GetSearchResult(string searchTerm, string deviceFamily, string deviceType, int page = 1)
        {
            if (page < 1)
            {
                throw new ArgumentException("Page smaller than 1");
            }
            if (!_connectionService.CheckInternetConnection())
            {
                return GetBasicSearchResultWithTime(searchTerm, deviceFamily, deviceType, page);
            }
            // The selected device is read from the business state machine through the service
            // locator, not from an injected dependency.
            var selectedDevice = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>().GetState<DevicesSelectedState>().Device;

            var url = CreateGetAdvancedSearchResultUrl(searchTerm, page, selectedDevice);
            var advancedSearchResult = GetAdvancedSearchResult(url);
            // Filtering keeps a non-null context even when it removes every item, so an online
            // result left empty does not trigger the local fallback.
            advancedSearchResult = RemoveUnallowedResults(advancedSearchResult);

            // Online results are returned in service order, because only the local path goes
            // through ReorderResults.
            return advancedSearchResult ?? GetBasicSearchResultWithTime(searchTerm, deviceFamily, deviceType, page);
        }

        /// <summary>
        /// A null context passes through unchanged; otherwise the item list is replaced by the
        /// items that pass HasDeviceTypes.
        /// </summary>
        private SearchContext? RemoveUnallowedResults(SearchContext? searchContext)
        {
            if (searchContext == null)
            {
                return searchContext;
            }

            var searchResults = searchContext.SearchResult.SearchResultItems
                .Where(HasDeviceTypes)
                .ToList();

            searchContext.SearchResult.SearchResultItems = searchResults;
            return searchContext;
        }

        /// <summary>
        /// For articles the device types come fresh from the product service, ignoring the item's
        /// own list. For other items the item's DeviceTypes is used when non-empty, otherwise the
        /// id itself is checked as a device type. The item is kept if any candidate is allowed.
        /// </summary>
        private bool HasDeviceTypes(AdvancedSearchResultItem searchResult)
        {
            var id = searchResult.Id;
            var deviceTypes = searchResult.Type == "Article"
                ? ProductService.GetDeviceTypeIdsForArticle(searchResult.Id, EditionsFilterMode.Use).ToList()
                : searchResult.DeviceTypes is { Count: > 0 } resultDeviceTypes ? resultDeviceTypes : new List<string> { id };

            return deviceTypes.Any(deviceType => CatalogFeatureFilterHelper.IsAllowedCatalogItem(id, deviceType, ProductService, FeatureService));
        }


        /// <summary>
        /// Sorts in place, and only when smart sorting is on and the solution graph reports
        /// articles in the cart. The Nectar comparer is used when the smart-assistant feature mode
        /// differs from its default, otherwise ProductSearchComparer; List.Sort is unstable, so
        /// equal items may change order.
        /// </summary>
        private void ReorderResults(SearchContext result)
        {
            if (_appSettings.UseSmartSorting && SolutionGraph.HasArticlesInCart())
            {
                var currentMode = FeatureService.GetMode(SmartAssistantImplementationFeature.Instance);

                var comparer = currentMode != SmartAssistantImplementationFeature.DefaultMode
                    ? new NectarProductSearchComparer(SolutionGraph)
                    : (IComparer<AdvancedSearchResultItem>)new ProductSearchComparer(SolutionGraph);

                result.SearchResult.SearchResultItems.Sort(comparer);
            }
        }

    }
}
