// Stand-in for CefSharp's global objects, cookies and request/download interfaces (see CefSharp.Wpf.csproj).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CefSharp
{
    public class CefSettings
    {
        public string UserAgent { get; set; }
    }

    /// <summary>
    /// Global state: the settings it was initialized with and the cookie store shared by all browsers.
    /// </summary>
    public static class Cef
    {
        private static readonly CookieManager GlobalCookieManager = new CookieManager();

        public static bool IsInitialized { get; private set; }

        public static CefSettings Settings { get; private set; }

        /// <summary>
        /// This only stores the settings and marks the process as initialized.
        /// performDependencyCheck is ignored, nothing is started and the call returns true every
        /// time, repeated calls included. In CefSharp this call starts CEF itself.
        /// </summary>
        public static bool Initialize(CefSettings settings, bool performDependencyCheck = false)
        {
            Settings = settings;
            IsInitialized = true;
            return true;
        }

        public static ICookieManager GetGlobalCookieManager() => GlobalCookieManager;
    }

    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Domain { get; set; }
        public string Path { get; set; } = "/";
        public bool HttpOnly { get; set; }
    }

    public interface ICookieVisitor : System.IDisposable
    {
        bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie);
    }

    public interface ICookieManager
    {
        bool SetCookie(string url, Cookie cookie);

        Task<int> DeleteCookiesAsync(string url = null, string name = null);

        bool VisitAllCookies(ICookieVisitor visitor);

        bool VisitUrlCookies(string url, bool includeHttpOnly, ICookieVisitor visitor);

        Task<bool> FlushStoreAsync();
    }

    /// <summary>
    /// In-memory cookie store.
    /// </summary>
    internal class CookieManager : ICookieManager
    {
        private readonly List<Cookie> _cookies = new List<Cookie>();

        /// <summary>
        /// The store is a list in memory, changed at once on the calling thread. CefSharp hands
        /// cookies to CEF's cookie store, which can keep them on disk.
        /// </summary>
        public bool SetCookie(string url, Cookie cookie)
        {
            lock (_cookies)
            {
                cookie.Domain ??= new System.Uri(url).Host;
                _cookies.RemoveAll(c => c.Name == cookie.Name && c.Domain == cookie.Domain && c.Path == cookie.Path);
                _cookies.Add(cookie);
            }

            return true;
        }

        public Task<int> DeleteCookiesAsync(string url = null, string name = null)
        {
            lock (_cookies)
            {
                var host = url == null ? null : new System.Uri(url).Host;
                var count = _cookies.RemoveAll(c => (host == null || Matches(c, host)) && (name == null || c.Name == name));
                return Task.FromResult(count);
            }
        }

        public bool VisitAllCookies(ICookieVisitor visitor) => Visit(visitor, _ => true);

        /// <summary>
        /// Cookies are matched by host and by the HttpOnly flag only. The cookie's path is never
        /// compared with the URL's path, unlike CefSharp.
        /// </summary>
        public bool VisitUrlCookies(string url, bool includeHttpOnly, ICookieVisitor visitor)
        {
            var host = new System.Uri(url).Host;
            return Visit(visitor, c => Matches(c, host) && (includeHttpOnly || !c.HttpOnly));
        }

        /// <summary>
        /// Nothing is written anywhere, and the task completes at once with true. CefSharp flushes
        /// the cookie store to disk here.
        /// </summary>
        public Task<bool> FlushStoreAsync() => Task.FromResult(true);

        private static bool Matches(Cookie cookie, string host)
        {
            var domain = cookie.Domain?.TrimStart('.') ?? string.Empty;
            return host.Equals(domain, System.StringComparison.OrdinalIgnoreCase) ||
                   host.EndsWith("." + domain, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The visitor runs synchronously on the calling thread, and the method returns true every
        /// time. In CefSharp the visit runs later on a CEF thread, and false means the cookies
        /// could not be reached.
        /// </summary>
        private bool Visit(ICookieVisitor visitor, System.Func<Cookie, bool> filter)
        {
            List<Cookie> cookies;
            lock (_cookies)
            {
                cookies = _cookies.Where(filter).ToList();
            }

            using (visitor)
            {
                for (var i = 0; i < cookies.Count; i++)
                {
                    var delete = false;
                    var goOn = visitor.Visit(cookies[i], i, cookies.Count, ref delete);
                    if (delete)
                    {
                        lock (_cookies)
                        {
                            _cookies.Remove(cookies[i]);
                        }
                    }

                    if (!goOn)
                    {
                        break;
                    }
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Collects the visited cookies; its Task completes with them when the visit ends.
    /// </summary>
    public class TaskCookieVisitor : ICookieVisitor
    {
        private readonly TaskCompletionSource<List<Cookie>> _taskCompletionSource = new TaskCompletionSource<List<Cookie>>();
        private readonly List<Cookie> _cookies = new List<Cookie>();

        public Task<List<Cookie>> Task => _taskCompletionSource.Task;

        public bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie)
        {
            _cookies.Add(cookie);
            return true;
        }

        public void Dispose()
        {
            _taskCompletionSource.TrySetResult(_cookies);
        }
    }

    public class LoadingStateChangedEventArgs : System.EventArgs
    {
        public LoadingStateChangedEventArgs(IWebBrowser browser, bool isLoading)
        {
            Browser = browser;
            IsLoading = isLoading;
        }

        public IWebBrowser Browser { get; }

        public bool IsLoading { get; }
    }

    [System.Flags]
    public enum TransitionType
    {
        LinkClicked = 0,
        Explicit = 1,
        FormSubmit = 2,
        Reload = 4,
        ForwardBack = 8
    }

    public interface IWebBrowser
    {
        string Address { get; }
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }
    }

    public interface IFrame
    {
        string Url { get; }

        bool IsMain { get; }
    }

    public interface IPostDataElement
    {
        string File { get; }

        byte[] Bytes { get; }
    }

    public interface IPostData
    {
        IList<IPostDataElement> Elements { get; }
    }

    public interface IRequest
    {
        string Url { get; }

        string Method { get; }

        IPostData PostData { get; }

        TransitionType TransitionType { get; }
    }

    public interface IAuthCallback
    {
        void Continue(string username, string password);

        void Cancel();
    }

    public interface IResourceRequestHandler
    {
    }

    /// <summary>
    /// Asked by the browser before each navigation and request.
    /// </summary>
    public interface IRequestHandler
    {
        bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect);

        IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling);

        bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback);
    }

    public class DownloadItem
    {
        public string Url { get; set; }

        public string SuggestedFileName { get; set; }

        public string FullPath { get; set; }

        public bool IsComplete { get; set; }
    }

    public interface IBeforeDownloadCallback : System.IDisposable
    {
        bool IsDisposed { get; }

        void Continue(string downloadPath, bool showDialog);
    }

    public interface IDownloadItemCallback : System.IDisposable
    {
        void Cancel();
    }

    public interface IDownloadHandler
    {
        bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod);

        bool OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);

        void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }
}

namespace CefSharp.Handler
{
    /// <summary>
    /// Request handler with the default answers (navigate, default resource handling, no credentials); derived
    /// handlers override what they need.
    /// </summary>
    public class RequestHandler : IRequestHandler
    {
        bool IRequestHandler.OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
            => OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);

        IResourceRequestHandler IRequestHandler.GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
            => GetResourceRequestHandler(chromiumWebBrowser, browser, frame, request, isNavigation, isDownload, requestInitiator, ref disableDefaultHandling);

        bool IRequestHandler.GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
            => GetAuthCredentials(chromiumWebBrowser, browser, originUrl, isProxy, host, port, realm, scheme, callback);

        /// <returns>true cancels the navigation</returns>
        protected virtual bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect) => false;

        /// <returns>null: the request is handled the default way</returns>
        protected virtual IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling) => null;

        /// <returns>false: no credentials, the authentication is cancelled</returns>
        protected virtual bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback) => false;
    }
}
