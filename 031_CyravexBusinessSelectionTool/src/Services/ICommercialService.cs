using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services.Commercial;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface ICommercialService
    {
        /// <summary>
        /// Cookies kept for the shop connection.
        /// </summary>
        CookieContainer CommercialCookies { get; }

        /// <summary>
        /// Adds a new articlelist.txt or (if opened by the user) modifies the opened articlelist.txt with selected commercial properties
        /// </summary>
        void AddToCartOffline(string file, Dictionary<string, int> orderListDictionary, bool openFile);

        /// <summary>
        /// Determines, if the mlfb number is an siemens intranet device.
        /// A device is an internal one, if it contains DG (DG2) or XX (XX2) at position of 3+4 (8+9) of the mlfb number.
        /// </summary>
        bool IsSiemensIntranet { get; }

        /// <summary>
        /// Requests validity of commercial data for specified mlfbs from webservice. Takes a list of strings of mlfb numbers as an input.
        /// Returns bool which states whether on not cache needs to be updated.
        /// </summary>
        bool AllCommercialDatasExistInCache(IEnumerable<string> mlfbs);

        /// <summary>
        /// Simple check to test if there is a connection to the Internet.
        /// </summary>
        bool CheckInternetConnection();

        /// <summary>
        /// Connects to the commercial data web service and requests commercial data for each article defined in the given list.
        /// </summary>
        /// <param name="cookies">The valid cookies of a MallUrlCookie structure.</param>
        void ConnectWithMall(object cookies, CultureInfo currentCulture, string username);

        /// <summary>
        /// Connects with the mall by the sign-in cookies of the user (web single-sign-on id); true when connected.
        /// </summary>
        Task<bool> ConnectWithMall(CookieCollection cookies, CultureInfo currentCulture, string username, string webSsoId);

        /// <summary>
        /// Logs out through the given URL.
        /// </summary>
        void DisconnectWithMall(string logoutUrl);

        /// <summary>
        /// Determines api urls with specified language
        /// </summary>
        IDictionary<string, int> GetApiUrls(string language, params string[] mlfbs);

        /// <summary>
        /// Path of the local cart file.
        /// </summary>
        string GetCartFilePath();

        /// <summary>
        /// Gets the cart id out of the mall cart url.
        /// </summary>
        string GetCartId(string mallCartUrl);

        /// <summary>
        /// Gets the Mall Catalog Mode via registry, returns empty if any key is null.
        /// </summary>
        string GetCatalogMode();

        /// <summary>
        /// Returns und UTF8 Stream of a Cax file
        /// </summary>
        Stream GetCaxContentStream(IEnumerable<string> mlfbs, CultureInfo culture);

        /// <summary>
        /// Gets the commercial data of a given articles
        /// </summary>
        /// <returns>returns commercial data of single article if return type IEnumerable is not given</returns>
        CommercialData GetCommercialData(IArticle article, object context = null);

        CommercialData GetCommercialData(string mlfb, object context = null);

        /// <summary>
        /// Returns nothing; the result reaches the action.
        /// </summary>
        void GetCommercialDataAsync(string mlfb, Action<CommercialData> action);

        IEnumerable<CommercialData> GetCommercialData(IEnumerable<string> mlfbs);

        /// <summary>
        /// Async overloads: one returns a task, the others call back and accept a context and an
        /// optional cancellation token.
        /// </summary>
        Task<IEnumerable<CommercialData>> GetCommercialDataAsync(IEnumerable<string> mlfbs);

        /// <summary>
        /// With no token given, the call cannot be cancelled.
        /// </summary>
        void GetCommercialDataAsync(IEnumerable<string> mlfbs, Action<IEnumerable<CommercialData>> callback, object context = null, CancellationToken? cancellationToken = null);

        void GetCommercialDataAsync(IEnumerable<IArticle> articles, Action<IEnumerable<CommercialData>> callback, object context = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Gets values from registry to determine currency
        /// </summary>
        string GetCurrency();

        /// <summary>
        /// Raised before and after the shop connection changes.
        /// </summary>
        event Action MallConnectionChanged;

        event Action MallConnectionChanging;

        /// <summary>
        /// Reports progress of commercial work.
        /// </summary>
        event Action<CommercialChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Returns URL to cart in Mall for given OrderItems, returns empty string if mall is not connected when function is called.
        /// </summary>
        string GetMallCartUrl(IEnumerable<OrderListItem> orderItems);

        /// <summary>
        /// Returns command line argument needed for batch file and region parameter
        /// </summary>
        string GetMallRegion();

        /// <summary>
        /// Determines servicesupport url for given mlfb with specified language
        /// </summary>
        string GetServiceSupportSearchUrl(string mlfb, string language);

        /// <summary>
        /// Determines servicesupport url for given mlfb with language of user interface
        /// </summary>
        string GetServiceSupportSearchUrl(string mlfb);

        /// <summary>
        /// Determines servicesupport url for given id
        /// </summary>
        string GetServiceSupportUrl(string id);

        /// <summary>
        /// Determines servicesupport url for given id with specified language
        /// </summary>
        string GetServiceSupportUrl(string id, string language);

        /// <summary>
        /// Determines support url for given mlfb
        /// </summary>
        string GetSupportUrl(string mlfb, CultureInfo currentCulture);

        /// <summary>
        /// User agent string for shop requests.
        /// </summary>
        string GetUserAgent();

        string GetUsername();

        /// <summary>
        /// Returns true if the user has access (not only a simple member) to the Mall.
        /// </summary>
        bool HasMallAccess();

        /// <summary>
        /// Returns true if the connection to the Mall is established. Always sends a keep-alive to keep connection alive.
        /// </summary>
        bool IsConnected();

        /// <summary>
        /// Reports a broken shop connection.
        /// </summary>
        bool IsConnectionBroken();

        /// <summary>
        /// Returns true if the user is a member of the Mall.
        /// </summary>
        bool IsMember();

        /// <summary>
        /// Returns true while the user is signed in to the Mall.
        /// </summary>
        bool IsSignedInToMall();

        /// <summary>
        /// Sends a keep-alive to the shop, with a blocking and an async form.
        /// </summary>
        void KeepAlive();

        void KeepAliveAsync();

        /// <summary>
        /// Opens URL in standard browser. Only valid if service is available, i.e. there is a connection to mall.
        /// Otherwise anonymous commercial data access or access from the siemens intranet must be used.
        /// </summary>
        void OpenAdditionalInfoUrl(string url, CultureInfo currentCulture);

        /// <summary>
        /// Opens CertificationSupportUrl in standard browser. Only valid if service is available, i.e. there is a connection to mall.
        /// Otherwise anonymous commercial data access or access from the siemens intranet must be used.
        /// </summary>
        void OpenCertificateSupportUrl(string mlfb, CultureInfo currentCulture);

        /// <summary>
        /// Opens SupportSearchUrl in standard browser. Only valid if service is available, i.e. there is a connection to mall.
        /// Otherwise anonymous commercial data access or access from the siemens intranet must be used.
        /// </summary>
        /// <param name="mlfb">The article number for the component to support.</param>
        /// <param name="currentCulture">The current culture.</param>
        void OpenSupportSearchUrl(string mlfb, CultureInfo currentCulture);

        /// <summary>
        /// Opens SupportUrl in standard browser. Only valid if service is available, i.e. there is a connection to mall.
        /// Otherwise anonymous commercial data access or access from the siemens intranet must be used.
        /// </summary>
        void OpenSupportUrl(string mlfb, CultureInfo currentCulture);

        /// <summary>
        /// Sets commercial data for a given article number. This information is used simulate an online access to commercial data.
        /// Set information overwrites all other sources (cached and online) except siemens intranet access.
        /// </summary>
        /// <param name="mlfb">Article number for the given article.</param>
        /// <param name="price">Price of the article.</param>
        void SetCommercialData(string mlfb, double price);

        /// <summary>
        /// Raised when the selected company (SAP account) of the signed-in mall user changes.
        /// </summary>
        event Action CompanyChanged;

        /// <summary>
        /// The display name of the selected company, or null when none is selected.
        /// </summary>
        string GetDisplayCompanyName();

        /// <summary>
        /// The signed-in user's name for display (with the selected company); empty when not signed in.
        /// </summary>
        string GetDisplayUsername();

        /// <summary>
        /// Removes the cached commercial data of one order number, so that it is fetched again.
        /// </summary>
        void RemoveFromCommercialDataCache(string mlfb);

        /// <summary>
        /// Selects the company with the given SAP account id (or a valid one when that is not available)
        /// and returns the id that is selected afterwards.
        /// </summary>
        string SetAndGetSelectedSapAccountId(string sapAccountId);

        // Members that the options dialog (079) calls and 077's CommercialMallService holds.

        /// <summary>
        /// The companies (by SAP account id) that the signed-in user may buy for.
        /// </summary>
        IReadOnlyDictionary<string, UserCompanyData> AvailableUserCompanies { get; }

        /// <summary>
        /// Empties the cache of commercial data, so that it is fetched again.
        /// </summary>
        void ClearCommercialDataCache();

        /// <summary>
        /// Empties the price caches, so that prices are fetched again (after a change of price mode or company).
        /// </summary>
        void ClearPriceCaches();

        /// <summary>
        /// The language in which commercial data is asked for from now on.
        /// </summary>
        void SetLanguage(CultureInfo cultureInfo);
    }
}
