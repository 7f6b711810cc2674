/*
 * Connects the selection tool to the online mall. It keeps the signed-in mall user, that user's
 * companies and the selected SapAccountId, fetches and caches article prices, builds cart and CAx
 * exports, and opens support and info pages in the browser. Price lookups enter through
 * GetCommercialDataAsync, which reads the shared commercial data cache and merges concurrent
 * requests for the same order numbers in _priceRequestCache under PriceRequestLock. The cache is
 * filled through FetchAndAddToCache, GetCommercialDataInternalAsync, ConvertData and AddToCache.
 * Sign-in state is the SSO cookies held by the cookie service plus the user fields here:
 * ConnectWithMall sets them, and ClearConnectionInfo resets them on connection loss, disconnect
 * and logout. Price lookups return nothing while no SSO cookies are set, and connection changes
 * fire MallConnectionChanging before and MallConnectionChanged after.
 */
using System.Net.Http;
using System.IO;
using static Cyravex.Windows.Threading.AsynchronousPublisher;
using Cyravex.Base;
using Cyravex.Base.Globalization;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Web;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Commercial;
using Cyravex.Cache;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Cyravex.TstCloud.Business.Pricing;
using Cyravex.Windows.ApplicationTermination;
using Siemens.UserInfo.Client;
using Siemens.UserInfo.Client.Models.Mall.Response;
using System.Globalization;
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using GlobalConstants = Cyravex.Business.GlobalConstants;
using ClientProductPricingResponse = Siemens.PriceApi.Client.Models.ClientProductPricingResponse;
using DriveTrainPricingResponse = Cyravex.TstCloud.Business.Pricing.ClientProductPricingResponse;
using ProductPrice = Cyravex.TstCloud.Business.Pricing.ProductPrice;
using Siemens.PriceApi.Client.Models;
using Siemens.PriceApi.Client.Services;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall;

public partial class CommercialMallService : ICommercialService, IStateSerializable, IDisposable
{
    /// <summary>
    /// Fallback file name that GetCartFilePath appends to the application base directory when no
    /// CA01 cart path applies.
    /// </summary>
    private const string MallCartFile = "MallExport.html";
    /// <summary>
    /// Base of the CAx parts-list address; GetCaxContentStream appends a lang query parameter
    /// holding the two-letter culture code.
    /// </summary>
    private const string CaxExportBaseUrl = "https://support.industry.siemens.com/caxorder/ShoppingCartOverview.aspx";
    /// <summary>
    /// Query parameter name that GetCartId hands to CommercialHelper to read the cart id out of a
    /// mall cart URL.
    /// </summary>
    private const string CartId = "cartid";

    private readonly IProductService _productService;
    /// <summary>
    /// Member flag. It is set from the catalog mode at construction, forced true by
    /// ConnectWithMall, cleared by ClearConnectionInfo and restored by DeserializeState.
    /// GetCurrency returns null while it is false.
    /// </summary>
    private bool _isMember;
    /// <summary>
    /// Two-letter language used by the single-argument support URL overloads. It is empty when
    /// built through the first constructor, so those overloads return null until a language is
    /// passed in or restored by DeserializeState.
    /// </summary>
    private string _language;
    private readonly IEnvironmentService _environmentService;
    private readonly IConnectionService _connectionService;
    private readonly ICommercialCookieService _commercialCookieService;
    private readonly IAppSettings _appSettings;
    /// <summary>
    /// Set only by the CA01 constructors; GetCartFilePath returns its CartPath when the catalog
    /// mode is CA01.
    /// </summary>
    private readonly Ca01StartupData? _ca01Data;
    /// <summary>
    /// The termination service and its observer are created only by the CA01 constructor; in other
    /// paths they stay null and OnApplicationTermination does nothing.
    /// </summary>
    private readonly IApplicationTerminationService? _terminationService;
    private readonly IApplicationTerminationObserver? _terminationObserver;
    private readonly ICacheAppComponent _cacheAppComponent;
    /// <summary>
    /// Catalog mode exactly as passed in. GetCartFilePath compares it case-sensitively with CA01,
    /// and GetCatalogMode returns it uppercased.
    /// </summary>
    private readonly string _catalogMode;
    /// <summary>
    /// Mall user from the last ConnectWithMall or DeserializeState. It drives the display name, the
    /// region and AvailableUserCompanies, and is reset to null on connection loss or logout.
    /// </summary>
    private MallUserResponse? _mallUser;
    private string? _username = string.Empty;
    private string? _mallRegion = string.Empty;
    private readonly IUrlService _urlService;
    private readonly ISimplePriceService _priceService;
    private IDriveTrainService? _driveTrainService;
    private IStatisticsService? _statisticService;
    /// <summary>
    /// Cached answer of HasMallAccess. Null means it has not been asked yet; ClearConnectionInfo
    /// resets it so the next sign-in asks again.
    /// </summary>
    private bool? _hasMallAccess;
    /// <summary>
    /// Company map built lazily behind AvailableUserCompanies and kept until ClearConnectionInfo
    /// sets it back to null.
    /// </summary>
    private IReadOnlyDictionary<string, UserCompanyData>? _availableUserCompanies;
    /// <summary>
    /// Uses the injected drive-train service when one was passed; otherwise it resolves one from
    /// the service locator on first use and keeps it.
    /// </summary>
    private IDriveTrainService DriveTrainService => _driveTrainService ??= _driveTrainService ?? ServiceLocator.Current.GetInstance<IDriveTrainService>();

    /// <summary>
    /// Initializes a new instance of the <see cref="CommercialMallService" /> class.
    /// Constructor for Ca01Mall Frontend api where all data is delivered later.
    /// </summary>
    /// <param name="environmentService">The environment service.</param>
    /// <param name="httpService">The HTTP service.</param>
    /// <param name="connectionService">The connection service.</param>
    /// <param name="commercialCookieService">The commercial cookie service.</param>
    /// <param name="cacheAppComponent">The cache application component.</param>
    /// <param name="appSettings">The application settings.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="urlService">The URL service.</param>
    /// <param name="priceService">The price service.</param>
    /// <param name="textAppComponent">The text app component.</param>
    /// <param name="mallUserService">The mall user service.</param>
    /// <param name="driveTrainService">The drive train service.</param>
    public CommercialMallService(
        IEnvironmentService environmentService,
        IHttpService httpService,
        IConnectionService connectionService,
        ICommercialCookieService commercialCookieService,
        ICacheAppComponent cacheAppComponent,
        IAppSettings appSettings,
        IProductService productService,
        IUrlService urlService,
        ISimplePriceService priceService,
        ITextAppComponent textAppComponent,
        IMallUserService? mallUserService = null,
        IDriveTrainService? driveTrainService = null)
    : this(
        string.Empty, //url
        string.Empty, // sessionId (null replaced with Empty
        string.Empty, // catalogMode (null replaced with Empty
        string.Empty, // language (null replaced with Empty
        environmentService,
        httpService,
        connectionService,
        commercialCookieService,
        cacheAppComponent,
        appSettings,
        productService,
        urlService,
        priceService,
        textAppComponent,
        mallUserService,
        driveTrainService)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="CommercialMallService" /> class.
    /// Constructor to use, when a weblink for the caxorder is present.
    /// </summary>
    /// <param name="url">The URL.</param>
    /// <param name="sessionId">The session identifier.</param>
    /// <param name="catalogMode">The catalog mode.</param>
    /// <param name="language">The language.</param>
    /// <param name="environmentService">The environment service.</param>
    /// <param name="httpService">The HTTP service.</param>
    /// <param name="connectionService">The connection service.</param>
    /// <param name="commercialCookieService">The commercial cookie service.</param>
    /// <param name="cacheAppComponent">The cache application component.</param>
    /// <param name="appSettings">The application settings.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="urlService">The URL service.</param>
    /// <param name="priceService">The price service.</param>
    /// <param name="textAppComponent">The text app component.</param>
    /// <param name="mallUserService">The mall user service.</param>
    /// <param name="driveTrainService">The drive train service.</param>
    public CommercialMallService(string url,
        string sessionId,
        string catalogMode,
        string language,
        IEnvironmentService environmentService,
        IHttpService httpService,
        IConnectionService connectionService,
        ICommercialCookieService commercialCookieService,
        ICacheAppComponent cacheAppComponent,
        IAppSettings appSettings,
        IProductService productService,
        IUrlService urlService,
        ISimplePriceService priceService,
        ITextAppComponent textAppComponent,
        IMallUserService? mallUserService = null,
        IDriveTrainService? driveTrainService = null)
    {
        // Both optional services may be null here; MallUserService and DriveTrainService resolve
        // them from the service locator on first access.
        _mallUserService = mallUserService;
        _driveTrainService = driveTrainService;
        _catalogMode = catalogMode;
        _language = language;
        _environmentService = environmentService;
        HttpService = httpService;
        _connectionService = connectionService;
        // Until Dispose removes the handler, every ConnectionLost event from the connection
        // service runs OnConnectionLost on this instance and clears its sign-in state.
        _connectionService.ConnectionLost += OnConnectionLost;
        _commercialCookieService = commercialCookieService;
        _urlService = urlService;
        _priceService = priceService;
        // Only the catalog mode MEMBER, in any letter case, starts the instance as a member; CA01
        // and empty modes start as non-members.
        _isMember = IsCatalogModeMember(catalogMode);
        _cacheAppComponent = cacheAppComponent;
        _appSettings = appSettings;
        _productService = productService;
        
        // The adapted URL is only logged here. An empty url yields null, which is logged as not
        // set.
        var caxOrderUrl = AdaptUrl(url);
        
        GLog.Info(this, "Base-Url: " + _environmentService.GetBaseUrl());
        GLog.Info(this, "CommercialMallService url: " + (caxOrderUrl ?? "not set"));
        // The session id is only logged; a blank id is logged as the name of the check instead of
        // its value.
        GLog.Info(this, "CommercialMallService sessionId: " + (!string.IsNullOrWhiteSpace(sessionId) ? sessionId : nameof(string.IsNullOrWhiteSpace)));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CommercialMallService" /> class.
    /// Constructor for CA01 Mall.
    /// </summary>
    /// <param name="ca01StartupData">The ca01 startup data.</param>
    /// <param name="environmentService">The environment service.</param>
    /// <param name="httpService">The HTTP service.</param>
    /// <param name="connectionService">The connection service.</param>
    /// <param name="commercialCookieService">The commercial cookie service.</param>
    /// <param name="cacheAppComponent">The cache application component.</param>
    /// <param name="appSettings">The application settings.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="urlService">The URL service.</param>
    /// <param name="priceService">The price service.</param>
    /// <param name="textAppComponent">The text app component.</param>
    /// <param name="mallUserService">The mall user service.</param>
    /// <param name="driveTrainService">The drive train service.</param>
    public CommercialMallService(Ca01StartupData ca01StartupData,
        IEnvironmentService environmentService,
        IHttpService httpService,
        IConnectionService connectionService,
        ICommercialCookieService commercialCookieService,
        ICacheAppComponent cacheAppComponent,
        IAppSettings appSettings,
        IProductService productService,
        IUrlService urlService,
        ISimplePriceService priceService,
        ITextAppComponent textAppComponent,
        IMallUserService? mallUserService = null,
        IDriveTrainService? driveTrainService = null)
    : this(
        string.Empty, // url
        string.Empty, // SessionId
        "CA01", // catalogMode
        ca01StartupData.Language,
        environmentService,
        httpService,
        connectionService,
        commercialCookieService,
        cacheAppComponent,
        appSettings,
        productService,
        urlService,
        priceService,
        textAppComponent,
        mallUserService,
        driveTrainService)
    {
        // Runs after the chained constructor has already set catalog mode CA01 and the startup
        // language.
        _ca01Data = ca01StartupData;

        // Only the CA01 constructor subscribes to application termination; the publisher notifies the
        // observer asynchronously.
        _terminationService = ServiceLocator.Current.GetInstance<IApplicationTerminationService>();
        _terminationObserver = _terminationService.CreateObserver();
        _terminationObserver.PublisherNotification += OnApplicationTermination;
        // OnApplicationTermination later terminates this same observer and unsubscribes it from
        // the service.
        _terminationService.Subscribe(_terminationObserver, mode: CallMode.Multiple);
    }

    /// <summary>
    /// CA01 constructor that resolves every dependency from the service locator; the mall user and
    /// drive-train services are left to lazy resolution.
    /// </summary>
    public CommercialMallService(
        Ca01StartupData ca01StartupData)
    : this(
        ca01StartupData,
        ServiceLocator.Current.GetInstance<IEnvironmentService>(),
        ServiceLocator.Current.GetInstance<IHttpService>(),
        ServiceLocator.Current.GetInstance<IConnectionService>(),
        ServiceLocator.Current.GetInstance<ICommercialCookieService>(),
        ServiceLocator.Current.GetInstance<ICacheAppComponent>(),
        ServiceLocator.Current.GetInstance<IAppSettings>(),
        ServiceLocator.Current.GetInstance<IProductService>(),
        ServiceLocator.Current.GetInstance<IUrlService>(),
        ServiceLocator.Current.GetInstance<ISimplePriceService>(),
        ServiceLocator.Current.GetInstance<ITextAppComponent>())
    {
    }

    /// <summary>
    /// Constructor for the URL and session variant that resolves every dependency from the service
    /// locator, with the optional services left to lazy resolution.
    /// </summary>
    public CommercialMallService(
    string url,
    string sessionId,
    string catalogMode,
    string language)
    : this(
        url,
        sessionId,
        catalogMode,
        language,
        ServiceLocator.Current.GetInstance<IEnvironmentService>(),
        ServiceLocator.Current.GetInstance<IHttpService>(),
        ServiceLocator.Current.GetInstance<IConnectionService>(),
        ServiceLocator.Current.GetInstance<ICommercialCookieService>(),
        ServiceLocator.Current.GetInstance<ICacheAppComponent>(),
        ServiceLocator.Current.GetInstance<IAppSettings>(),
        ServiceLocator.Current.GetInstance<IProductService>(),
        ServiceLocator.Current.GetInstance<IUrlService>(),
        ServiceLocator.Current.GetInstance<ISimplePriceService>(),
        ServiceLocator.Current.GetInstance<ITextAppComponent>())
    {
    }

    /// <summary>
    /// Adapts the url. Sets '/service/1.0' as postfix if its missing.
    /// </summary>
    /// <param name="baseUrl">The URL.</param>
    /// <returns>The adopted url string.</returns>
    private static string? AdaptUrl(string? baseUrl)
    {
        // Null or empty input returns null. Any other value gets the service suffix appended; for
        // example "host" becomes "host/service/1.0".
        if (string.IsNullOrEmpty(baseUrl))
            return null;

        return baseUrl + "/service/1.0";
    }

    #region Private methods

    /// <summary>
    /// Turns fetched price rows into cache entries. It then records one statistics event listing
    /// every non-drive-train order number the price service did not find.
    /// </summary>
    private void AddToCache(IEnumerable<PriceData> data)
    {
        var notFoundMlfbs = new List<string>();

        // Rows without an order number are skipped, because the number is the cache key.
        foreach (var priceData in data.Where(p => !string.IsNullOrEmpty(p.Mlfb)))
        {
            var isDriveTrain = DriveTrainService.IsDriveTrainMlfb(priceData.Mlfb);
            // Unfound drive-train rows are neither cached nor recorded, so a later request asks
            // for them again. Unfound standard rows are cached with Found false, which stops
            // repeated fetches for them.
            if (isDriveTrain && !priceData.Found)
            {
                continue;
            }

            var mlfb = priceData.Mlfb;
            if (!priceData.Found)
            {
                notFoundMlfbs.Add(mlfb);
            }

            // Both prices default to 0 and are taken over only when the matching show flag is set.
            // ConvertData sets those flags false when a price is on request, so such a price stays
            // 0 here.
            double listPrice = 0;
            double customerPrice = 0;
            if (priceData.ShowListPrice)
            {
                listPrice = (double)priceData.ListPrice;
            }

            if (priceData.ShowCustomerPrice)
            {
                customerPrice = (double)priceData.CustomerPrice;
            }

            // The quantity comes from the product data for the order number, not from the price
            // row.
            var priceQuantity = OrderQuantityHelper.GetPriceQuantity(_productService, mlfb);

            var commercialData = new CommercialData(
                mlfb,
                priceData.Currency!,
                priceData.Description!,
                listPrice,
                customerPrice,
                _appSettings.PriceMode,
                priceQuantity,
                priceData.UnitUiValue,
                priceData.Units,
                priceData.ShowListPrice,
                priceData.ShowCustomerPrice,
                priceData.Found
            );

            // The cache keeps the first entry per key, so an existing entry under the same order
            // number is left unchanged.
            AddToCache(commercialData);

            // The same drive-train price is cached a second time under its context MLFB and a third time
            // under its context token, so a lookup by any of these keys hits the cache.
            if (isDriveTrain)
            {
                // Each alias copy carries the same prices, units and flags and differs only in its
                // key; an empty context value skips that copy.
                var cabId = DriveTrainService.GetContextContainerValue(priceData.Mlfb, DriveTrainContextContainerKey.Mlfb);

                if (!string.IsNullOrEmpty(cabId))
                {
                    commercialData = new CommercialData(
                        mlfb: cabId,
                        currency: priceData.Currency!,
                        description: priceData.Description!,
                        listPrice: listPrice,
                        customerPrice: customerPrice,
                        priceMode: _appSettings.PriceMode,
                        quantity: priceQuantity,
                        unitUiValue: priceData.UnitUiValue,
                        units: priceData.Units,
                        showListPrice: priceData.ShowListPrice,
                        showCustomerPrice: priceData.ShowCustomerPrice,
                        found: priceData.Found
                    );

                    AddToCache(commercialData);
                }

                var context = DriveTrainService.GetContextContainerValue(priceData.Mlfb, DriveTrainContextContainerKey.Token);
                if (!string.IsNullOrEmpty(context))
                {
                    commercialData = new CommercialData(
                        mlfb: context,
                        currency: priceData.Currency!,
                        description: priceData.Description!,
                        listPrice: listPrice,
                        customerPrice: customerPrice,
                        priceMode: _appSettings.PriceMode,
                        quantity: priceQuantity,
                        unitUiValue: priceData.UnitUiValue,
                        units: priceData.Units,
                        showListPrice: priceData.ShowListPrice,
                        showCustomerPrice: priceData.ShowCustomerPrice,
                        found: priceData.Found
                    );

                    AddToCache(commercialData);
                }
            }
        }

        // No event is recorded when every row was found or when only drive-train rows were
        // missing.
        if (!notFoundMlfbs.Any())
        {
            return;
        }

        // Example: unfound numbers A and B are recorded as the single value "A;B".
        var dict = new Dictionary<string, string>
        {
            {"Mlfbs", string.Join(";", notFoundMlfbs)}
        };

        // RecordAsync is not awaited, so the method returns without waiting for the event to be
        // stored.
        StatisticService.RecordAsync(GlobalConstants.StatisticsEventIds.ListPriceNotFound, dict);
    }

    /// <summary>
    /// Statistics service resolved from the service locator on first use and then kept.
    /// </summary>
    private IStatisticsService StatisticService => _statisticService ??
                                                   (_statisticService = ServiceLocator.Current.GetInstance<IStatisticsService>());

    /// <summary>
    /// Takes PriceRequestLock so cache writes cannot interleave with the split into cached and
    /// uncached numbers in GetCommercialDataAsync. The lock is re-entrant, so a fetch that reaches
    /// here on the thread already holding it does not block.
    /// </summary>
    private void AddToCache(CommercialData commercialData)
    {
        lock (PriceRequestLock)
        {
            // An existing key wins and a second add for the same order number is ignored, which is
            // why SetCommercialData removes the entry before adding.
            if (!_cacheAppComponent.CommercialDataCache.ContainsKey(commercialData.Mlfb))
            {
                _cacheAppComponent.CommercialDataCache.Add(commercialData.Mlfb, commercialData);
            }
        }
    }

    /// <summary>
    /// Fires the changing event before clearing and the changed event after it, so listeners see
    /// the signed-in state on MallConnectionChanging and the cleared state on
    /// MallConnectionChanged.
    /// </summary>
    private void OnConnectionLost()
    {
        MallConnectionChanging?.Invoke();
        ClearConnectionInfo();
        RaiseMallConnectionChanged();
    }

    /// <summary>
    /// Drops the SSO cookies and every per-user field. Because price lookups return nothing without
    /// cookies, prices stay off until the next ConnectWithMall. The commercial data cache is not
    /// touched here.
    /// </summary>
    private void ClearConnectionInfo()
    {
        _commercialCookieService.MallSsoCookies = null;
        _isMember = false;
        _username = string.Empty;
        _mallUser = null;
        _mallRegion = string.Empty;
        _hasMallAccess = null;
        _availableUserCompanies = null;
    }

    /// <summary>
    /// Presence check only: an entry cached with Found false also counts as existing.
    /// </summary>
    private bool CommercialDataExistingInCache(string mlfb)
    {
        return _cacheAppComponent.CommercialDataCache.ContainsKey(mlfb);
    }

    /// <summary>
    /// Fixed boundary used for every multipart cart request built in GetMallCartUrl.
    /// </summary>
    private static string GetBoundary()
    {
        return "----WebKitFormBoundaryVvvuVWXAut5WcHhz";
    }

    /// <summary>
    /// The query is deferred, so the cache is read when the caller enumerates the result, outside
    /// PriceRequestLock. Order numbers missing from the cache are left out, so the result can be
    /// shorter than the input.
    /// </summary>
    private IEnumerable<CommercialData> GetCommercialDataFromCache(IEnumerable<string> mlfbs)
    {
        return mlfbs
            .Where(mlfb => CommercialDataExistingInCache(mlfb))
            .Select(mlfb => (CommercialData)_cacheAppComponent.CommercialDataCache.GetKeyValue(mlfb))
            .Select(CloneCommercialDataWithPriceMode);
    }

    /// <summary>
    /// Re-stamps the entry with the current price mode, so a price mode change made after caching
    /// shows on the next read.
    /// </summary>
    private CommercialData CloneCommercialDataWithPriceMode(CommercialData data)
    {
        return data.WithPriceMode(_appSettings.PriceMode);
    }

    private string GetMallCartContentString(List<OrderListItem> orderItems)
    {
        // The drive-train flag and the currency from GetCurrency both go into CreateCartRoot when
        // the cart root is built.
        bool containsDriveTrain = orderItems.Any(oi => oi.FullMlfb?.IsDriveTrain == true);

        // Build the HTML-Content
        var retVal = new StringBuilder();
        retVal.AppendLine();

        var root = CommercialHelper.CreateCartRoot(containsDriveTrain, GetCurrency());
        foreach (var item in orderItems)
        {
            try
            {
                // The position passed is one more than the number of elements root already holds.
                // A failing item adds nothing, so the next item takes its number and positions
                // stay without gaps.
                root.Add(CommercialHelper.CreateCartItem(item, root.Elements().Count() + 1));
            }
            catch (Exception ex)
            {
                GLog.Warning($"No cart information could be created for the article number '{item.Mlfb}'.", ex);
            }
        }

        retVal.AppendLine(root.ToString());
        retVal.AppendLine();

        return retVal.ToString();
    }

    /// <summary>
    /// Both inputs must be non-empty; each missing one logs a warning and returns null, which
    /// OpenCertificateSupportUrl treats as nothing to open. The language is lowercased into the
    /// path.
    /// </summary>
    private string? GetServiceCertificateSupportUrl(string mlfb, string language)
    {
        if (String.IsNullOrEmpty(mlfb))
        {
            GLog.Warning(this, new Exception("Mlfb is null or empty"));
            return null;
        }

        if (String.IsNullOrEmpty(language))
        {
            GLog.Warning(this, new Exception("Language is null or empty"));
            return null;
        }

        return "http://support.industry.siemens.com/cs/WW/" + language.ToLower() + "/ps/" + mlfb +
               "/cert";
    }

    /// <summary>
    /// Example: "member" and "Member" give true, while "CA01" and an empty mode give false.
    /// </summary>
    private static bool IsCatalogModeMember(string catalogMode)
    {
        if (string.IsNullOrEmpty(catalogMode))
            return false;

        if (catalogMode.ToUpper().Equals("MEMBER"))
            return true;

        return false;
    }

    /// <summary>
    /// Finishes and removes the observer created in the CA01 constructor. In other constructor
    /// paths both fields are null and the null-conditional calls do nothing.
    /// </summary>
    private void OnApplicationTermination()
    {
        _terminationObserver?.Terminate(true);
        _terminationService?.Unsubscribe(_terminationObserver);
    }

    /// <summary>
    /// Pairs each article with the first data entry that has the same order number and hands a
    /// per-article clone to the callback. Articles without data are dropped, and two articles with
    /// the same number each get their own clone.
    /// </summary>
    private void PreCallBack(
        IEnumerable<IArticle> articles,
        IEnumerable<CommercialData> commercialData,
        Action<IEnumerable<CommercialData>>? callback)
    {
        var result = articles
            .Select(article => new { article, data = commercialData.FirstOrDefault(item => item.Mlfb == article.Mlfb)})
            .Where(a => a.data is not null)
            .Select(a => a.data!.Clone(a.article));

        // ToList runs the whole pairing before the callback is invoked, so the callback receives a
        // materialized list.
        if (callback is not null) callback(result.ToList());
    }

    /// <summary>
    /// Tries the default handler first and falls back to iexplore.exe. Each failure is logged as a
    /// warning and never thrown.
    /// </summary>
    public void StartUrl(string url)
    {
        bool started = false;
        try
        {
            ProcessHelper.StartProcess(url);
            started = true;
        }
        catch (Exception ex)
        {
            GLog.Warning(this, new Exception("Open URL in default browser failed. Look at inner exception", ex));
        }

        if (!started)
        {
            try
            {
                ProcessHelper.StartProcess("iexplore.exe", url);
                started = true;
            }
            catch (Exception ex)
            {
                GLog.Warning(this, new Exception("Open URL in iexplore.exe failed. Look at inner exception", ex));
            }
        }

        // The OpenUrl statistic is recorded only when one of the two starts succeeded.
        if (!started) return;

        var data = new KeyValuePair<string, string>("Url", url);
        StatisticService.RecordAsync(GlobalConstants.StatisticsEventIds.OpenUrl, data);
    }

    private void UpdateStatistics()
    {
        StatisticService.RecordOrderListExportAsync(GlobalConstants.StatisticsEventIds.AddToCart);
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Delegates to CommercialHelper, passing the cartid parameter name.
    /// </summary>
    public string? GetCartId(string mallCartUrl)
        => CommercialHelper.ExtractCartId(mallCartUrl, CartId);

    public CookieContainer CommercialCookies => _commercialCookieService.CommercialCookies;

    public bool IsSiemensIntranet => _environmentService.IsIntranet();

    /// <summary>
    /// An empty file with openFile true returns at once. With openFile false the file is not used
    /// and only the add-to-cart statistic is recorded. Failures of the process start or of the
    /// statistics call are logged, not thrown.
    /// </summary>
    public void AddToCartOffline(string file, Dictionary<string, int> orderListDictionary, bool openFile)
    {
        if (string.IsNullOrEmpty(file) && openFile) return;

        try
        {
            if (openFile) ProcessHelper.StartProcess(file);

            UpdateStatistics();
        }
        catch (Exception ex)
        {
            GLog.Error(this, ex);
        }
    }

    /// <summary>
    /// Example: [A, B] gives true only when both are cached. An empty sequence gives true, because
    /// All holds for no elements.
    /// </summary>
    public bool AllCommercialDatasExistInCache(IEnumerable<string> mlfbs)
    {
        return mlfbs.All(CommercialDataExistingInCache);
    }

    /// <summary>
    /// A failed check runs the full connection-lost path, so a single offline probe clears the
    /// cookies and the mall user.
    /// </summary>
    public bool CheckInternetConnection()
    {
        bool connectionState = _connectionService.CheckInternetConnection();
        if (!connectionState)
        {
            OnConnectionLost();
        }

        return connectionState;
    }
    
    /// <summary>
    /// Set by the constructor when a mall user service is injected; otherwise MallUserService fills
    /// it from the service locator on first use.
    /// </summary>
    private IMallUserService? _mallUserService;

    private IMallUserService MallUserService => _mallUserService ??=_mallUserService ?? ServiceLocator.Current.GetInstance<IMallUserService>();

    /// <summary>
    /// Connects the with mall.
    /// </summary>
    /// <param name="cookies">The cookies.</param>
    /// <param name="currentCulture">The current culture.</param>
    /// <param name="username">The username (email).</param>
    /// <param name="webSsoId">The token that identified the user at the SSO.</param>
    public async Task<bool> ConnectWithMall(CookieCollection cookies, CultureInfo currentCulture, string username,
        string webSsoId)
    {
        // The changing event fires before the null check. A null cookie collection therefore
        // raises it and returns false without any other state change.
        MallConnectionChanging?.Invoke();
        if (cookies is null) return false;

        // The member flag and the cookies are set before the user lookup. If the returned user
        // turns out to be invalid, the method returns false with both already set.
        _isMember = true;
        // CookieCollection is the untyped older version of CookieContainer, so we need this field for non generic functions
        _commercialCookieService.MallSsoCookies = cookies;
        // The user is looked up by the SSO id, not by the username argument. A null result still
        // completes the sign-in, with an empty username.
        _mallUser = await MallUserService.GetCurrentUserInformationAsync(webSsoId);

        if (_mallUser is not null)
        {
            if (IsReturnedMallUserInvalid(_mallUser)) return false;

            // The region is updated only when the user service reports a sign-in and the internet
            // check passes; otherwise the previous region stays.
            if (IsSignedInToMall() && _connectionService.CheckInternetConnection())
            {
                _mallRegion = _mallUser.CountryCode ?? string.Empty;
            }
        }

        _username = _mallUser?.Email ?? string.Empty;

        _commercialCookieService.MallSsoCookies = cookies;        
        RaiseMallConnectionChanged();

        // Reading SelectedSapAccountId refreshes the selection against the new user's companies
        // before it is written back to the settings.
        _appSettings.SapAccountId = SelectedSapAccountId ?? string.Empty;

        _appSettings.Language = currentCulture.TwoLetterISOLanguageName;
        
        return true;
    }

    /// <summary>
    /// A response counts as invalid only when all six fields are empty or null. For example, a
    /// response carrying just an email is valid.
    /// </summary>
    private bool IsReturnedMallUserInvalid(MallUserResponse response) => string.IsNullOrEmpty(response.GivenName) &&
                                                                         string.IsNullOrEmpty(response.Surname) &&
                                                                         string.IsNullOrEmpty(response.CountryCode) &&
                                                                         response.AdditionalCompanies is null &&
                                                                         response.PrimaryCompany is null &&
                                                                         string.IsNullOrEmpty(response.Email);

    /// <summary>
    /// Empties the shared commercial data cache, including unfound entries and entries set by
    /// SetCommercialData.
    /// </summary>
    public void ClearCommercialDataCache()
    {
        _cacheAppComponent.CommercialDataCache.Clear();
    }

    public void RemoveFromCommercialDataCache(string mlfb)
    {
        _cacheAppComponent.CommercialDataCache.RemoveValue(mlfb);
    }

    /// <summary>
    /// An empty logout URL throws before any event fires. Otherwise the finally block always logs
    /// out and raises MallConnectionChanged, also when no cookies were set and the early return was
    /// taken, and also when the logout request failed.
    /// </summary>
    public void DisconnectWithMall(string logoutUrl)
    {
        if (string.IsNullOrEmpty(logoutUrl)) throw new ArgumentNullException(nameof(logoutUrl));

        try
        {
            MallConnectionChanging?.Invoke();
            if (_commercialCookieService.MallSsoCookies is null) return;

            HttpService.Get(logoutUrl);
        }
        catch (Exception ex)
        {
            GLog.Error(this, new Exception("Unable to disconnect from mall. Look at inner Exception", ex));
        }
        finally
        {
            Logout();
            RaiseMallConnectionChanged();
        }
    }

    /// <summary>
    /// Unlike connection loss, this also empties the price cache, so the next user's prices are
    /// fetched fresh. No connection events are raised here.
    /// </summary>
    public void Logout()
    {
        ClearConnectionInfo();
        ClearCommercialDataCache();
    }

    /// <summary>
    /// Clears the global feature-flag cache when that service exists; it is called on every
    /// connection change.
    /// </summary>
    private static void ClearFeatureCache() => Cyravex.Shared.FeatureFlag.FeatureFlags.Service?.Clear();


    /// <summary>
    /// Example: mode CA01 with startup data returns its CartPath. Any other mode returns the base
    /// directory concatenated directly with MallExport.html.
    /// </summary>
    public string GetCartFilePath()
    {
        if (_catalogMode == "CA01" && _ca01Data is not null) return _ca01Data.CartPath;

        return AppDomain.CurrentDomain.BaseDirectory + MallCartFile;
    }

    /// <summary>
    /// Null or empty gives an empty string; any other mode is returned uppercased.
    /// </summary>
    public string GetCatalogMode()
    {
        return !string.IsNullOrEmpty(_catalogMode) ? _catalogMode.ToUpper() : string.Empty;
    }

    /// <summary>
    /// A null sequence becomes an empty list. A null culture or a null export stream is thrown
    /// inside the try, logged and turned into a null return.
    /// </summary>
    public Stream? GetCaxContentStream(IEnumerable<string> mlfbs, CultureInfo culture)
    {
        var mlfbList = mlfbs?.ToList() ?? [];
        try
        {
            ArgumentNullException.ThrowIfNull(culture);
            var url = CaxExportBaseUrl + "?lang=" + culture.TwoLetterISOLanguageName;
            var content = CommercialHelper.GenerateCaxExportContent(mlfbList, url);
            if (content is null) throw new Exception("function 'CommercialHelper.GenerateCaxExportContent(mlfbs, url)' provide no CAx export content");

            // Example: [A, A, B] is recorded as "A;B", while the export itself receives the full
            // list including repeats.
            var data = new KeyValuePair<string, string>("Mlfbs", string.Join(";", mlfbList.Distinct()));
            StatisticService.RecordAsync(GlobalConstants.StatisticsEventIds.CaxPartslistExport, data, culture.Name);

            return content;
        }
        catch (Exception ex)
        {
            GLog.Error(this, ex);
            return null;
        }
    }

    /// <summary>
    /// Blocks the calling thread until the asynchronous lookup completes.
    /// </summary>
    public IEnumerable<CommercialData> GetCommercialData(IEnumerable<string> mlfbs)
    {
        return GetCommercialDataAsync(mlfbs).ConfigureAwait(false).GetAwaiter().GetResult();
    }

    public CommercialData? GetCommercialData(IArticle? article, object? context = null)
    {
        return article is not null ? GetCommercialData(article.Mlfb) : null;
    }

    /// <summary>
    /// Returns null when no cookies are set or the number could not be priced; the context argument
    /// is not used.
    /// </summary>
    public CommercialData? GetCommercialData(string mlfb, object? context = null)
    {
        return GetCommercialData(mlfb.Yield()).FirstOrDefault();
    }

    /// <summary>
    /// Never throws. Any failure is logged and runs the connection-lost path, which clears the
    /// cookies, so waiting callers then read whatever the cache already holds.
    /// </summary>
    private async Task FetchAndAddToCache(IEnumerable<string> mlfbs)
    {
        try
        {
            var priceData = (await GetCommercialDataInternalAsync(mlfbs).ConfigureAwait(false)).ToList();

            AddToCache(priceData);
        }
        catch (WebException netException)
        {
            GLog.Error("WebException in GetCommercialDataAsync", this);
            GLog.Error(this, netException);

            // Log a missing internet connection on our side for statistics.
            if (netException.Status == WebExceptionStatus.Timeout)
            {
                StatisticService.RecordAsync(GlobalConstants.StatisticsEventIds.TimeoutOccured);
            }

            OnConnectionLost();
        }
        catch (Exception ex)
        {
            GLog.Error("Exception in GetCommercialDataAsync", this);
            GLog.Error(this, ex);

            OnConnectionLost();
        }
    }

    /// <summary>
    /// Returns an empty sequence while no SSO cookies are set; empty order numbers are ignored.
    /// </summary>
    public async Task<IEnumerable<CommercialData>> GetCommercialDataAsync(IEnumerable<string> mlfbs)
    {
        if (_commercialCookieService.MallSsoCookies == null)
        {
            return Enumerable.Empty<CommercialData>();
        }

        var mlfbList = mlfbs
            .Where(m => !string.IsNullOrEmpty(m))
            .ToList();

        IEnumerable<Task> allTasks;
        List<string> uncachedMlfbs;

        lock (PriceRequestLock)
        {
            // The split into cached and uncached numbers and the registration of the new fetch
            // happen in one locked step, so two callers cannot both start a fetch for the same
            // number.
            var cachedMlfbs = mlfbList.Where(CommercialDataExistingInCache).ToList();
            uncachedMlfbs = mlfbList.Except(cachedMlfbs).ToList();

            // Example: when both A and B of [A, B] are cached, the result comes straight from the
            // cache and no task is created.
            if (!uncachedMlfbs.Any()) return GetCommercialDataFromCache(mlfbList);

            // Aggregate all unique mlfbs that are not yet in the cache and need to be fetched
            var mlfbsToFetch = uncachedMlfbs.Except(_priceRequestCache.Keys).ToList();

            // Take over tasks that already exist in the cache for the other uncached mlfbs
            var sharedTask = FetchAndAddToCache(mlfbsToFetch);
            // Every newly fetched number maps to the same task, so one request serves all of them,
            // and TryAdd leaves an existing entry in place. The shared task is started even when
            // there is nothing new to fetch, and it runs on this thread under the lock up to its
            // first asynchronous wait. Example: caller one fetches X; caller two then asks for X
            // and Z, fetches only Z and waits on both tasks.
            foreach (var mlfb in mlfbsToFetch)
            {
                _priceRequestCache.TryAdd(mlfb, sharedTask);
            }

            // Collect all tasks that are either already in progress or are to be executed,
            // based on all mlfbs that are not yet in the cache
            allTasks = uncachedMlfbs.Select(m =>
                _priceRequestCache.TryGetValue(m, out var task) ? task : Task.CompletedTask).ToList();
        }

        // Wait for all tasks to be finished (if necessary)
        await Task.WhenAll(allTasks).ConfigureAwait(false);

        // After the wait, the entries for all of this caller's uncached numbers are removed,
        // including entries registered by another caller; that caller already holds its own task
        // references in allTasks.
        lock (PriceRequestLock)
        {
            foreach (var mlfb in uncachedMlfbs)
            {
                _priceRequestCache.Remove(mlfb, out _);
            }
        }

        // Now we are ready to go!
        return GetCommercialDataFromCache(mlfbList);
    }

    /// <summary>
    /// Materializes the articles once, because they are read twice: for the order numbers, and
    /// again when PreCallBack pairs the results.
    /// </summary>
    public void GetCommercialDataAsync(IEnumerable<IArticle> articles, Action<IEnumerable<CommercialData>>? callback,
        object? context = null, CancellationToken? cancellationToken = default)
    {
        IList<IArticle> articleData = articles as IList<IArticle> ?? articles.ToList();
        GetCommercialDataAsync(articleData.Select(mapping => mapping.Mlfb), delegate (IEnumerable<CommercialData> data)
        {
            PreCallBack(articleData, data, callback);
        }, context, cancellationToken);
    }

    /// <summary>
    /// The action runs only when data exists for the number; nothing is called for an unpriced
    /// number.
    /// </summary>
    public void GetCommercialDataAsync(string mlfb, Action<CommercialData>? action)
    {
        GetCommercialDataAsync(mlfb.Yield(), data =>
        {
            var commercialData = data.FirstOrDefault();
            if(commercialData is not null)
                action?.Invoke(commercialData);
        });
    }

    /// <summary>
    /// Starts the lookup on the thread pool and returns at once, so the callback runs on a pool
    /// thread. The token is only given to StartNew: it can stop the work from starting but cannot
    /// end a lookup that is already running.
    /// </summary>
    public void GetCommercialDataAsync(IEnumerable<string> mlfbs, Action<IEnumerable<CommercialData>>? callback,
        object? context = null, CancellationToken? cancellationToken = default)
    {
        Task.Factory.StartNew(async () =>
                {
                    var commercialData = await GetCommercialDataAsync(mlfbs);
                    callback?.Invoke(commercialData);
                }, 
                cancellationToken ?? CancellationToken.None);
    }

    /// <summary>
    /// Picks the currency of the last cache key, in the cache's key order, whose entry has a
    /// non-blank currency and is not a drive-train number. Example: keys A with EUR and then B with
    /// a blank currency give EUR. Non-members and an empty cache give null.
    /// </summary>
    public string? GetCurrency()
    {        
        if (!IsMember()) return null;

        var preferredKey = _cacheAppComponent.CommercialDataCache?.CacheKeys?.LastOrDefault(
            key => HasValidCurrency(_cacheAppComponent.CommercialDataCache, key) && !DriveTrainService.IsDriveTrainMlfb(key));

        var commercialData = preferredKey != null
            ? _cacheAppComponent.CommercialDataCache?.GetKeyValue(preferredKey) as CommercialData
            : null;

        return commercialData?.Currency;
    }
    
    /// <summary>
    /// Checks if a cached commercial data entry exists and contains a valid currency.
    /// </summary>
    private static bool HasValidCurrency(ICache<string, object?> cache, string key)
    {
        // A value that is not a CommercialData counts as having no currency.
        var commercialData = cache.GetKeyValue(key) as CommercialData;
        return commercialData is not null && !string.IsNullOrWhiteSpace(commercialData.Currency);
    }

    /// <summary>
    /// Clears the same cache as ClearCommercialDataCache.
    /// </summary>
    public void ClearPriceCaches()
    {
        _cacheAppComponent.CommercialDataCache.Clear();
    }

    /// <summary>
    /// Chooses the stage mall endpoint only in the stage environment; every other environment uses
    /// the production endpoint. KeepAlive uses the same address.
    /// </summary>
    private string GetCartBaseUrl()
    {
        var mallCartUrl = _environmentService.GetEnvironment() == WebConstants.Environments.SiemensStage
            ? "https://mallstage.industry.siemens.com/goos/catalog/Pages/ca01/intreceivepartslist.ashx"
            : "https://mall.industry.siemens.com/goos/catalog/Pages/ca01/intreceivepartslist.ashx";

        return mallCartUrl;
    }

    /// <summary>
    /// Posts the order list to the mall as multipart form data and reads back the cart URL the mall
    /// returns.
    /// </summary>
    public string? GetMallCartUrl(IEnumerable<OrderListItem>? orderItems)
    {
        var mallUrl = GetCartBaseUrl();

        using var client = HttpService.CreateClient(HttpClientName.SiemensMall);
        var request = new HttpRequestMessage(HttpMethod.Post, mallUrl);

        // Prepare the request
        var boundary = GetBoundary();

        // Set the content (this only works when we have a boundary to parse the HTML)
        if (orderItems != null)
        {
            // The cart XML goes into a single form field named xmlpayload. With a null order list
            // this block is skipped and the POST is sent without content.
            var content = GetMallCartContentString(orderItems.ToList());

            request.Content = new MultipartFormDataContent(boundary)
            {
                { new StringContent(content, Encoding.UTF8), "xmlpayload" }
            };
        }

        // Forward the request         
        try
        {
            using var response = client.Send(request);
            string? cartUrl = null;

            // A 302 redirect carries the cart URL in Location, and a 200 carries it in
            // Content-Location. Any other status, or a missing header, returns null.
            if (response.StatusCode == HttpStatusCode.Found)
            {
                cartUrl = response.Headers.Location?.AbsoluteUri;
            }
            else if (response.StatusCode == HttpStatusCode.OK &&
                    response.Headers.TryGetValues("Content-Location", out var urls))
            {
                cartUrl = urls?.FirstOrDefault();
            }

            return cartUrl;
        }
        catch (WebException ex)
        {
            // On a WebException, the URI of the error response is returned in place of a cart URL.
            GLog.Error(this, ex);
            var webResponse = (HttpWebResponse)ex.Response!;
            return webResponse.ResponseUri.AbsoluteUri;
        }
    }

    public string? GetMallRegion()
        => _mallRegion;

    /// <summary>
    /// Check, if the api status and the could services reacting, and if the user is denied or not.
    /// </summary>
    public bool HasMallAccess()
    {
        // A stored answer is returned without a request. Only answers from the cloud call are
        // stored, so a false caused by being signed out or offline is not kept.
        if (_hasMallAccess.HasValue)
            return _hasMallAccess.Value;

        if (!IsSignedInToMall() || !_connectionService.CheckInternetConnection())
            return false;

        var url = _urlService.GetTstCloudUrl("Api/CommercialMall/HasMallAccess");

        // Blocks on the HTTP call; the stored value lasts until ClearConnectionInfo.
        var retVal = HttpService.GetAsync<bool>(url).GetAwaiter().GetResult();
        _hasMallAccess = retVal;
        return retVal;
    }

    /// <summary>
    /// Each empty input logs a warning and returns null; otherwise SiosLink builds the link.
    /// </summary>
    public string? GetServiceSupportSearchUrl(string mlfb, string language)
    {
        if (string.IsNullOrEmpty(mlfb))
        {
            GLog.Warning(this, new Exception("Mlfb is null or empty"));
            return null;
        }

        if (String.IsNullOrEmpty(language))
        {
            GLog.Warning(this, new Exception("Language is null or empty"));
            return null;
        }

        return SiosLink(mlfb, language);
    }

    /// <summary>
    /// Uses the instance language from construction or restored state; without one it logs a
    /// warning and returns null.
    /// </summary>
    public string? GetServiceSupportSearchUrl(string mlfb)
    {
        if (string.IsNullOrEmpty(mlfb))
        {
            GLog.Warning(this, new Exception("Mlfb is null or empty"));
            return null;
        }

        if (!string.IsNullOrEmpty(_language))
        {
            return GetServiceSupportSearchUrl(mlfb, _language);
        }

        GLog.Warning(this, new Exception("Language is null or empty"));
        return null;
    }

    /// <summary>
    /// Falls back to the instance language. Unlike the search variant, a missing language returns
    /// null without a warning.
    /// </summary>
    public string? GetServiceSupportUrl(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            GLog.Warning(this, new Exception("Mlfb is null or empty"));
            return null;
        }

        if (!string.IsNullOrEmpty(_language))
        {
            return GetServiceSupportUrl(id, _language);
        }

        return null;
    }

    public string? GetServiceSupportUrl(string id, string language)
    {
        if (String.IsNullOrEmpty(id))
        {
            GLog.Warning(this, new Exception("Id is null or empty"));
            return null;
        }

        if (String.IsNullOrEmpty(language))
        {
            GLog.Warning(this, new Exception("Language is null or empty"));
            return null;
        }

        // Foreign products take their URL from article properties instead of from SiosLink.
        if (_productService.IsMemberOfArticleGroup(id, "ForeignProduct"))
        {
            // Exactly "de" selects the German property key; any other value, including "DE", uses
            // the generic key. Example: id F with language de and no German entry falls back to
            // F's generic entry, and returns null if that entry is missing too.
            var tuple = language.Equals("de")
                ? _productService
                    .GetArticlePropertiesByKey("ForeignProductUrlDe")
                    .FirstOrDefault(x => x.Item1.Equals(id))
                : _productService
                    .GetArticlePropertiesByKey("ForeignProductUrl")
                    .FirstOrDefault(x => x.Item1.Equals(id));

            if (tuple == null)
            {
                return _productService
                    .GetArticlePropertiesByKey("ForeignProductUrl")
                    .FirstOrDefault(x => x.Item1.Equals(id))
                    ?.Item2.AsString();
            }

            return tuple.Item2.AsString();
        }

        return SiosLink(id, language);
    }

    /// <summary>
    /// An article's own link wins and only gets the language appended. Otherwise the cloud mapper
    /// URL is built with the HTML-encoded number, and Trim removes slashes at both ends of the base
    /// so that it joins the path with exactly one slash.
    /// </summary>
    private string SiosLink(string mlfb, string language)
    {
        var individualLink = _productService.GetArticlePropertyValue(mlfb, "IndividualSiosLink")?.AsDisplayValue();
        if (!string.IsNullOrEmpty(individualLink))
        {
            return individualLink + "?twoLetterIsoLanguage=" + language;
        }

        return $"{_urlService.GetTstCloudUrl().Trim('/')}/Api/UrlMapper/Sios?id={WebUtility.HtmlEncode(mlfb)}&twoLetterIsoLanguage={language}";
    }

    /// <summary>
    /// Passes only the two-letter language of the culture on to GetServiceSupportUrl.
    /// </summary>
    public string GetSupportUrl(string mlfb, CultureInfo currentCulture)
    {
        return GetServiceSupportUrl(mlfb, currentCulture.TwoLetterISOLanguageName);
    }

    /// <summary>
    /// Throws when the settings are missing instead of returning an empty agent.
    /// </summary>
    public string GetUserAgent()
    {
        if (_appSettings is null)
        {
            throw new Exception("Could not connect with mall. internal field '_appSetting' is null");
        }

        return _appSettings.GetUserAgent();
    }


    /// <summary>
    /// Returns empty when the user service reports no sign-in, even if a username is still stored.
    /// </summary>
    public string GetUsername()
    {
        if (!IsSignedInToMall()) return string.Empty;

        if (!string.IsNullOrEmpty(_username))
        {
            return _username;
        }

        return string.Empty;
    }

    /// <summary>
    /// string.Join treats the null parts as empty, and Trim drops the leftover space. Example:
    /// given name A with no surname gives "A"; both missing gives an empty string.
    /// </summary>
    public string GetUserFullName() =>
        string.Join(' ', new[]
        {
            string.IsNullOrEmpty(_mallUser?.GivenName) ? null : _mallUser.GivenName,
            string.IsNullOrEmpty(_mallUser?.Surname) ? null : _mallUser.Surname
        }).Trim();

    /// <summary>
    /// Without a mall user it falls back to the stored username. With one, it appends the display
    /// company in brackets when there is one; for example, full name "A B" with company C gives "A
    /// B (C)".
    /// </summary>
    public string GetDisplayUsername()
    {
        if (!IsSignedInToMall()) return string.Empty;

        if (_mallUser is null)
        {
            if (!string.IsNullOrEmpty(_username))
            {
                return _username;
            }

            return string.Empty;
        }

        var userFullName = GetUserFullName();
        var displayCompanyName = GetDisplayCompanyName();
        return displayCompanyName is not null ? $"{userFullName} ({displayCompanyName})" : userFullName;
    }

    public string? GetDisplayCompanyName()
    {
        // Reading SelectedSapAccountId may rewrite the account id in the settings before the
        // lookup. A blank company display name counts as none.
        if (SelectedSapAccountId is null) return null;

        var companyName = AvailableUserCompanies.GetValueOrDefault(SelectedSapAccountId)?.DisplayName;
        return !string.IsNullOrEmpty(companyName) ? companyName : null;
    }

    /// <summary>
    /// Always returns a new instance of IReadOnlyDictionary.
    /// </summary>
    /// <inheritdoc cref="ICommercialService.AvailableUserCompanies"/>
    public virtual IReadOnlyDictionary<string, UserCompanyData> AvailableUserCompanies
    {
        get
        {
            // Without a mall user, a fresh empty dictionary is returned and nothing is cached.
            if (_mallUser is null)
                return new Dictionary<string, UserCompanyData>();

            // DistinctBy keeps the first company per SapAccountId, and the sources arrive in
            // primary, recent, additional order. A company listed both as primary and as
            // additional therefore keeps the primary type.
            return _availableUserCompanies ??= GetAvailableUserCompanies()
                .DistinctBy(c => c.SapAccountId)
                .ToDictionary(c => c.SapAccountId);
        }
    }

    /// <summary>
    /// Logic for yielding all available user companies, returning a IEnumerable.
    /// </summary>
    /// <returns>All available <see cref="UserCompanyData"/>.</returns>
    private IEnumerable<UserCompanyData> GetAvailableUserCompanies()
    {
        // Yields lazily and is consumed only by AvailableUserCompanies, once per cache fill.
        // Additional companies are sorted by name with an invariant-culture comparison.
        if (_mallUser?.PrimaryCompany is { } currentlyActiveCompany)
        {
            yield return MapMallCompanyToUserCompanyData(currentlyActiveCompany, "primary");
        }

        if (_mallUser?.RecentlySwitchedAccounts is { } recentlySwitchedCompanies)
        {
            foreach (var company in recentlySwitchedCompanies)
            {
                yield return MapMallCompanyToUserCompanyData(company, "recent");
            }
        }

        if (_mallUser?.AdditionalCompanies is { } additionalCompanies)
        {
            foreach (var company in additionalCompanies.OrderBy(x => x.Name, StringComparer.InvariantCulture))
            {
                yield return MapMallCompanyToUserCompanyData(company);
            }
        }
    }

    /// <summary>
    /// DisplayName is Name, or Name and Name2 joined by a space when Name2 is non-empty. Type is
    /// primary, recent or null.
    /// </summary>
    private UserCompanyData MapMallCompanyToUserCompanyData(MallCompany mallCompany, string? type = null)
    {
        var userCompanyData = new UserCompanyData
        {
            Name = mallCompany.Name,
            DisplayName = mallCompany.Name,
            SapAccountId = mallCompany.SapAccountId,
            Type = type
        };

        if (!string.IsNullOrEmpty(mallCompany.Name2))
        {
            userCompanyData.DisplayName = $"{mallCompany.Name} {mallCompany.Name2}";
        }

        return userCompanyData;
    }

    /// <summary>
    /// Returns the currently selected <see cref="UserCompanyData"/>'s
    /// <see cref="UserCompanyData.SapAccountId"/>, otherwise the user's primary
    /// <see cref="UserCompanyData"/>'s.
    /// </summary>
    public string SelectedSapAccountId => RefreshSelectedSapAccountId();

    /// <summary>
    /// Refreshes the <see cref="IAppSettings.SapAccountId"/>. Selects the first available
    /// <see cref="UserCompanyData"/>'s SapAccountId, if none is present, sets it to <c>null</c>.
    /// </summary>
    /// <returns>The final value of the selected <see cref="UserCompanyData"/>'s SapAccountId
    /// (currently managed in <see cref="IAppSettings.SapAccountId"/>).</returns>
    private string? RefreshSelectedSapAccountId()
    {
        // Reset company selection if current selection isn't available
        if (string.IsNullOrEmpty(_appSettings.SapAccountId) ||
            AvailableUserCompanies.Values.All(item => item.SapAccountId != _appSettings.SapAccountId))
        {
            // With no companies, FirstOrDefault yields a default pair whose Value is null, so the
            // setting becomes null; otherwise it takes the first entry the dictionary enumerates.
            // A valid current id never reaches this branch and stays unchanged.
            var primaryCompany = AvailableUserCompanies.FirstOrDefault().Value;
            _appSettings.SapAccountId = primaryCompany?.SapAccountId;
        }

        return _appSettings.SapAccountId;
    }

    /// <summary>
    /// Sets the <see cref="IAppSettings.SapAccountId"/>, if the given <paramref name="sapAccountId"/> is
    /// unavailable, the setting is refreshed via <see cref="RefreshSelectedSapAccountId"/>.
    /// </summary>
    /// <param name="sapAccountId">The id of the new <see cref="ICommercialService.SelectedSapAccountId"/>.</param>
    /// <returns>The final value of the selected <see cref="UserCompanyData"/>'s SapAccountId
    /// (currently managed in <see cref="IAppSettings.SapAccountId"/>).</returns>
    /// <exception cref="ArgumentException">Thrown if not signed in to mall.</exception>
    /// <inheritdoc cref="ICommercialService.SetAndGetSelectedSapAccountId"/>
    public string? SetAndGetSelectedSapAccountId(string? sapAccountId)
    {
        // Null or empty input is returned as is, without the sign-in check and without changing
        // the setting.
        if (string.IsNullOrEmpty(sapAccountId))
        {
            return sapAccountId;
        }

        var resultingSapAccountId = sapAccountId;
        var previousSapAccountId = _appSettings.SapAccountId;
        // Checked after the empty test, so only a real id requires the SSO cookies.
        if (_commercialCookieService.MallSsoCookies == null)
        {
            throw new ArgumentException("Not logged in!");
        }

        // Reset company selection if current selection isn't available
        if (AvailableUserCompanies.Values.All(item => item.SapAccountId != resultingSapAccountId))
        {
            // An unavailable id is replaced by the refreshed selection, which keeps the current
            // setting if it is still valid. Example: with 100 stored and an unavailable 999
            // requested, the result is 100 and no event fires.
            resultingSapAccountId = RefreshSelectedSapAccountId();
        }

        _appSettings.SapAccountId = resultingSapAccountId;
        
        // CompanyChanged fires only when the stored id actually changes.
        if (previousSapAccountId != resultingSapAccountId)
        {
            CompanyChanged?.Invoke();
        }

        return resultingSapAccountId;
    }
    
    /// <summary>
    /// Stores only the two-letter language in the settings; the instance language used by the
    /// support URL overloads is not changed.
    /// </summary>
    public void SetLanguage(CultureInfo cultureInfo)
    {
        _appSettings.Language = cultureInfo.TwoLetterISOLanguageName;
    }

    /// <summary>
    /// Sign-in is decided by the mall user service, not by the cookies held here.
    /// </summary>
    public bool IsSignedInToMall()
    {
        return MallUserService.IsSignedInToMall();
    }

    public bool IsMember()
    {
        return _isMember;
    }

    // The older connection members of ICommercialService (no caller in the tree uses them; kept working for the interface).
    private bool _connectionBroken;

    /// <summary>
    /// The untyped form: the cookies come as a CookieCollection and the user name stands for the sign-in id, as the
    /// shell's login passes them to the typed form.
    /// </summary>
    public void ConnectWithMall(object cookies, CultureInfo currentCulture, string username)
    {
        // An argument that is not a CookieCollection becomes null, so the typed call returns
        // false. The task is not awaited, and only a fault is logged.
        ConnectWithMall(cookies as CookieCollection, currentCulture, username, username)
            .ContinueWith(task => GLog.Error(this, task.Exception), TaskContinuationOptions.OnlyOnFaulted);
    }

    public bool IsConnected()
    {
        // Runs a synchronous keep-alive request first, so each call costs a network round trip.
        KeepAlive();
        return IsSignedInToMall() && !_connectionBroken;
    }

    public bool IsConnectionBroken() => _connectionBroken;

    /// <summary>
    /// Requests the mall while signed in; a failed request marks the connection as broken.
    /// </summary>
    public void KeepAlive()
    {
        // Without cookies there is nothing to keep alive, and the flag is reset to not broken.
        if (_commercialCookieService.MallSsoCookies is null)
        {
            _connectionBroken = false;
            return;
        }

        try
        {
            using var response = HttpService.Get(GetCartBaseUrl());
            // Any non-success status marks the connection broken; a later successful request
            // clears the flag again.
            _connectionBroken = !response.IsSuccessStatusCode;
        }
        catch (Exception ex)
        {
            GLog.Warning("The mall keep-alive request failed.", ex);
            _connectionBroken = true;
        }
    }

    /// <summary>
    /// The task is not returned to the caller, and KeepAlive catches its own failures.
    /// </summary>
    public void KeepAliveAsync() => Task.Run(KeepAlive);

    /// <summary>
    /// Replaces the cached commercial data of the order number by the given price, so it wins over cached and online data.
    /// </summary>
    public void SetCommercialData(string mlfb, double price)
    {
        // Removes and then adds under the lock, because the cache keeps the first entry per key.
        // The currency comes from GetCurrency and is null for non-members.
        lock (PriceRequestLock)
        {
            _cacheAppComponent.CommercialDataCache.RemoveValue(mlfb);
            _cacheAppComponent.CommercialDataCache.Add(mlfb, new CommercialData(mlfb, GetCurrency(), string.Empty, price, 1));
        }
    }

    public void OpenAdditionalInfoUrl(string url, CultureInfo currentCulture)
    {
        if (string.IsNullOrEmpty(url))
            throw new ArgumentNullException(nameof(url));

        ArgumentNullException.ThrowIfNull(currentCulture);

        // Values starting with http open as given. Any other value is treated as a path on the
        // German or the generic site base, chosen by the two-letter language.
        if (url.StartsWith("http"))
        {
            StartUrl(url);
        }
        else
        {
            if (currentCulture.TwoLetterISOLanguageName == "de")
            {
                url = SupportedCultures.SiemensDe + url;
            }
            else
            {
                url = SupportedCultures.SiemensCom + url;
            }

            StartUrl(url);
        }
    }

    public void OpenCertificateSupportUrl(string mlfb, CultureInfo currentCulture)
    {
        // A null or empty number or a null culture throws; a null URL from the builder just
        // returns without opening anything.
        if (string.IsNullOrEmpty(mlfb))
            throw new ArgumentNullException(nameof(mlfb));

        ArgumentNullException.ThrowIfNull(currentCulture);

        var url = GetServiceCertificateSupportUrl(mlfb, currentCulture.TwoLetterISOLanguageName);
        if (string.IsNullOrEmpty(url)) return;

        StartUrl(url);
    }

    public void OpenSupportSearchUrl(string mlfb, CultureInfo currentCulture)
    {
        // Same checks as the certificate variant; the URL comes from SiosLink through
        // GetServiceSupportSearchUrl.
        if (string.IsNullOrEmpty(mlfb))
            throw new ArgumentNullException(nameof(mlfb));

        ArgumentNullException.ThrowIfNull(currentCulture);

        var url = GetServiceSupportSearchUrl(mlfb, currentCulture.TwoLetterISOLanguageName);
        if (string.IsNullOrEmpty(url)) return;

        StartUrl(url);
    }

    public void OpenSupportUrl(string mlfb, CultureInfo currentCulture)
    {
        // Same checks again; for foreign products the stored article URL is opened instead of
        // SiosLink.
        if (string.IsNullOrEmpty(mlfb))
            throw new ArgumentNullException(nameof(mlfb));

        ArgumentNullException.ThrowIfNull(currentCulture);

        var url = GetServiceSupportUrl(mlfb, currentCulture.TwoLetterISOLanguageName);
        if (string.IsNullOrEmpty(url)) return;

        StartUrl(url);
    }

    /// <summary>
    /// Raised by SetAndGetSelectedSapAccountId when the stored account id changes.
    /// </summary>
    public event Action? CompanyChanged;
    public event Action? MallConnectionChanged;
    /// <summary>
    /// Raised before connection state changes, from ConnectWithMall, DisconnectWithMall and
    /// OnConnectionLost.
    /// </summary>
    public event Action? MallConnectionChanging;
    /// <summary>
    /// Carries the current and total chunk counts during GetCommercialDataInternalAsync.
    /// </summary>
    public event Action<CommercialChangedEventArgs>? ProgressChanged;

    private void RaiseMallConnectionChanged()
    {
        // Feature flags are cleared before listeners run, so values cached under the previous
        // connection state are gone when they react.
        ClearFeatureCache();
        MallConnectionChanged?.Invoke();
    }

    #endregion Public methods

    #region Price API

    /// <summary>
    /// Set once in the constructor; used for logout, cart, keep-alive, mall access and drive-train
    /// price calls.
    /// </summary>
    private IHttpService HttpService { get; }

    /// <summary>
    /// Lazy mapping from price rows to PriceData. Missing prices become 0, and each show flag is
    /// the negation of its on-request flag, so an on-request price is hidden and AddToCache keeps
    /// it at 0.
    /// </summary>
    private IEnumerable<PriceData> ConvertData(IEnumerable<ProductPrice> dataList)
    {
        foreach (var data in dataList)
        {
            yield return new PriceData(
                data.Found,
                data.Currency!,
                string.Empty,
                MlfbOrDriveTrainMlfb(data.Mlfb),
                data.ListPrice ?? 0,
                data.CustomerPrice ?? 0,
                data.Quantity,
                data.UnitUiValue,
                data.Units,
                !data.PriceOnRequest,
                !data.CustomerPriceOnRequest
            );
        }
    }

    /// <summary>
    /// Filter for the drive-train network MLFB, because we want to create a cache entry for it.
    /// </summary>
    /// <param name="mlfbOrToken">The mlfb to cast</param>
    /// <returns>The drive-train network article or source mlfb</returns>
    private string MlfbOrDriveTrainMlfb(string mlfbOrToken)
    {
        // Tokens known to the drive-train context map to their network order number; anything else
        // passes through unchanged.
        return DriveTrainService.GetDriveTrainNetworkMlfbFromContextContainer(mlfbOrToken) ?? mlfbOrToken;
    }

    private void RaiseProgressChanged(int current, int total)
    {
        ProgressChanged?.Invoke(new CommercialChangedEventArgs(current, total));
    }

    /// <summary>
    /// Public entry that always includes standard-article URLs alongside the drive-train ones.
    /// </summary>
    public IDictionary<string, int> GetApiUrls(string language, params string[] mlfbs)
        => GetApiUrlsInternal(language, false, mlfbs);

    /// <summary>
    /// The actual implementation for <see cref="GetApiUrls(string,string[])"/>
    /// where standard MLFBs can be ignored.
    /// </summary>
    /// <param name="language">The 2 letter ISO language.</param>
    /// <param name="ignoreStandardMlfbs">Whether standard MLFBs should be ignored.</param>
    /// <param name="mlfbs">The mlfbs to use.</param>
    /// <returns>The various request URLs with the number of MLFBs for each.</returns>
    private IDictionary<string, int> GetApiUrlsInternal(string language, bool ignoreStandardMlfbs, string[] mlfbs)
    {
        var result = new Dictionary<string, int>();
        // Example: "de" proceeds, while "deu" or an empty string returns an empty dictionary.
        if (string.IsNullOrEmpty(language) || language.Length != 2)
        {
            return result;
        }

        var (standardMlfbs, driveTrainMlfbs) = SplitMlfbs(mlfbs);

        if (!ignoreStandardMlfbs)
        {
            // Standard URLs come from CommercialHelper, and in both cases the drive-train URLs are
            // added after them.
            result.AddRange(CommercialHelper.GetStandardArticleUrls(_urlService, standardMlfbs, _appSettings.SpecialPriceAgreement), true);
        }

        result.AddRange(GetDriveTrainUrls(driveTrainMlfbs), true);

        return result;
    }

    /// <summary>
    /// Splits the MLFBs into standard and drive-train MLFBs (by <see cref="IDriveTrainService.IsDriveTrainMlfb"/>), each in
    /// the given order.
    /// </summary>
    private (IList<string> StandardMlfbs, IList<string> DriveTrainMlfbs) SplitMlfbs(string[] mlfbs)
    {
        var standardMlfbs = new List<string>();
        var driveTrainMlfbs = new List<string>();
        // Input is not filtered here; an empty string goes through IsDriveTrainMlfb like any other
        // value.
        foreach (var mlfb in mlfbs)
        {
            (DriveTrainService.IsDriveTrainMlfb(mlfb) ? driveTrainMlfbs : standardMlfbs).Add(mlfb);
        }

        return (standardMlfbs, driveTrainMlfbs);
    }

    /// <summary>
    /// Creates a collection of drive-train contexts based on the given MLFBs.
    /// </summary>
    /// <param name="driveTrainMlfbs">The drive-train MLFBs.</param>
    /// <returns>All drive-train contexts.</returns>
    private IEnumerable<string> GetDriveTrainTokens(IList<string> driveTrainMlfbs)
        => driveTrainMlfbs.Select(mlfb => DriveTrainService.GetContextContainerValue(mlfb, DriveTrainContextContainerKey.Token)).FilterNull();

    /// <summary>
    /// Creates a collection of drive-train contexts and associated number of MLFBs based on the given MLFBs.
    /// </summary>
    /// <param name="driveTrainMlfbs">The drive-train MLFBs.</param>
    /// <returns>All drive-train contexts and associated number of MLFBs.</returns>
    private Dictionary<string, int> GetDriveTrainUrls(IList<string> driveTrainMlfbs)
    {
        // Numbers without a context token are dropped by FilterNull, so they get no URL.
        IEnumerable<string> tokens = GetDriveTrainTokens(driveTrainMlfbs);
        var priceUrlGenerator = new PriceUrlGenerator(_urlService.GetTstCloudUrl("Api/DriveTrain/Prices?"), 1100, _appSettings.SpecialPriceAgreement);
        return priceUrlGenerator.GenerateForTokens(tokens);
    }

    /// <summary>
    /// Chunks the given articles in the needed containers for our price API.
    /// </summary>
    /// <param name="mlfbs">The articles to order.</param>
    private IList<ClientProductPricingRequest> GetPriceApiRequests(IEnumerable<string> mlfbs) 
        => mlfbs.Where(mlfb => !string.IsNullOrEmpty(mlfb))
                .Chunk(100)
                .Select(chunkedMlfbs => new ClientProductPricingRequest()
                { 
                    Quantities = chunkedMlfbs.Select(mlfb => (mlfb, 1)).ToList()
                })
                .ToList();

    /// <summary>
    /// Fetches prices chunk by chunk: standard numbers go to the price service and drive-train
    /// numbers to the cloud endpoint, with progress reported per chunk. The first failing chunk is
    /// logged and rethrown, and rows already received are discarded.
    /// </summary>
    internal async Task<IEnumerable<PriceData>> GetCommercialDataInternalAsync(IEnumerable<string> mlfbs)
    {
        var dataList = new List<ProductPrice>();

        var (standardMlfbs, driveTrainMlfbs) = SplitMlfbs(mlfbs.ToArray());

        var standardArticleRequests = GetPriceApiRequests(standardMlfbs.ToArray());
        // Drive-train numbers are chunked by 100 as well; each chunk is later sent as its context
        // tokens, each at quantity 1.
        var driveTrainRequests = driveTrainMlfbs.Chunk(100);
 

        var count = 0;
        // Example: 250 standard and 30 drive-train numbers give 3 plus 1 chunks. Progress then
        // goes 0/4, 1/4 through 4/4, followed by the extra final 4/4.
        var completeCount = driveTrainRequests.Count() + standardArticleRequests.Count;
        RaiseProgressChanged(count, completeCount);

        ClientProductPricingResponse? response;

        foreach (var request in standardArticleRequests)
        {
            try
            {
                // Each standard request carries at most 100 numbers, each at quantity 1, as built
                // by GetPriceApiRequests.
                response = await _priceService.FetchProductPricesAsync(request).ConfigureAwait(false);
                if (response?.Prices is not null)
                {
                    // Price service rows are copied into the drive-train ProductPrice type so that
                    // both sources flow through the same ConvertData.
                    dataList.AddRange(response.Prices.Select(p => new ProductPrice()
                    {
                        Currency = p.Currency!,  // Note: Could be a bug in the API that it returns non-nullable string...
                        CustomerPrice = p.CustomerPrice,
                        Found = p.Found,
                        ListPrice = p.ListPrice,
                        Mlfb = p.Mlfb,
                        CustomerPriceOnRequest = p.NeedsRequestForCustomerPrice,
                        PriceOnRequest = p.NeedsRequestForListPrice,
                        Quantity = p.Quantity,
                        Units = p.Units!,  // Note: Could be a bug in the API that it returns non-nullable string...
                        UnitUiValue = p.UnitUiValue,
                    }));
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Could not request commercial data via PriceService. \nLook at inner Exception.";

                GLog.Error(this, ex, errorMessage);
                throw;
            }

            RaiseProgressChanged(++count, completeCount);
        }

        foreach (var mlfbChunk in driveTrainRequests)
        {
            try
            {
                // The drive-train request carries the selected account id and the special price
                // agreement from the settings, so the prices follow the currently selected
                // company.
                var requestContent = new ProductPriceRequestContent()
                {
                    SapAccountId = _appSettings.SapAccountId,
                    SpecialPriceAgreement = _appSettings.SpecialPriceAgreement,
                    Articles = GetDriveTrainTokens(mlfbChunk).Select(x => new KeyValuePair<string, int>(x, 1)).ToArray()
                 };

                var driveTrainTokenPriceUrl = _urlService.GetTstCloudUrl("Api/DriveTrain/Prices");
                // This post is synchronous inside the async method and blocks the running thread
                // until the reply arrives.
                var receivedProductPrices = HttpService.Post<DriveTrainPricingResponse>(driveTrainTokenPriceUrl, JsonContent.Create(requestContent));
                if (receivedProductPrices?.Prices is not null)
                    dataList.AddRange(receivedProductPrices.Prices);
            }
            catch (Exception ex)
            {
                var logText =
                    $"Could not request commercial data. (Mlfbs: {string.Join(", ", mlfbChunk)} | COOKIES: {_commercialCookieService.MallSsoCookies?.Count})" +
                    "\nLook at inner Exception.";

                GLog.Error(this, ex, logText);
                throw;
            }

            RaiseProgressChanged(++count, completeCount);
        }

        RaiseProgressChanged(completeCount, completeCount); // Always raise the information at the end
        // Returns a lazy sequence, which FetchAndAddToCache materializes with ToList before
        // caching.
        return ConvertData(dataList);
    }

    #endregion Price API

    /// <inheritdoc cref="IStateSerializable.DeserializeState"/>
    public void DeserializeState(string serializedData)
    {
        // Restores the user and selection fields but not the SSO cookies, so price lookups still
        // return nothing until ConnectWithMall runs.
        var data = JsonSerializer.Deserialize<CommercialMallServiceStateData>(serializedData);

        // A JSON null leaves all state unchanged.
        if (data is null)
            return;

        _language = data.Language;
        _isMember = data.IsMember;
        _username = data.UserName;
        _mallUser = data.MallUser;
        // Writes the account id straight to the settings without checking it against the restored
        // user's companies.
        _appSettings.SapAccountId = data.SelectedSapAccountId;
        _mallRegion = data.MallRegion;
    }

    /// <inheritdoc cref="IStateSerializable.SerializeState"/>
    public string SerializeState() => JsonSerializer.Serialize(new CommercialMallServiceStateData
    {
        Language = _language,
        IsMember = _isMember,
        UserName = _username,
        MallUser = _mallUser,
        SelectedSapAccountId = _appSettings.SapAccountId,
        MallRegion = _mallRegion
    });

    /// <summary>
    /// Shape of the JSON written by SerializeState and read back by DeserializeState.
    /// </summary>
    internal class CommercialMallServiceStateData
    {
        public string Language { get; set; } = String.Empty;
        public bool IsMember { get; set; }
        public bool IsOnline { get; set; }
        public DateTime LastOnline { get; set; }
        public string UserName { get; set; } = String.Empty;
        public MallUserResponse? MallUser { get; set; }
        public string? SelectedSapAccountId { get; set; }
        public string MallRegion { get; set; } = string.Empty;
    }

    /// <summary>
    /// Maps each order number to its in-flight fetch task, so concurrent lookups of one number
    /// share a single request. It is guarded by PriceRequestLock, which is static and therefore
    /// shared by every instance.
    /// </summary>
    private readonly Dictionary<string, Task> _priceRequestCache = new();
    private static readonly object PriceRequestLock = new();

    /// <summary>
    /// Only detaches the connection-lost handler; the termination subscription is released by
    /// OnApplicationTermination instead.
    /// </summary>
    public void Dispose()
    {
        _connectionService.ConnectionLost -= OnConnectionLost;
    }
}
