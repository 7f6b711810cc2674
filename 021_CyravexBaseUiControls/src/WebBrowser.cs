using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CefSharp;
using CefSharp.Handler;
using CefSharp.Wpf;
using Cyravex.Annotations;
using Cyravex.Business.Configuration;
using Cyravex.Reflection;
using Cyravex.ServiceLocation;
using IDownloadHandler = CefSharp.IDownloadHandler;

namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    ///     Represents a control for displaying a web-based UI. In actual, it is a Chromium WebBrowser.
    ///     HTTP POSTs are reported to the <see cref="ICommand"/> <see cref="InterceptNavigateCommandProperty"/>
    ///     as a <see cref="Tuple{T1,T2}"/> containing the posted data and the URL.
    /// </summary>
    [TemplatePart(Name = "PART_Browser", Type = typeof(ChromiumWebBrowser))]
    public class WebBrowser : Control
    {
        /// <summary>
        ///     Identifies the <see cref="HtmlProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.Register("Html", typeof(string), typeof(WebBrowser),
                new PropertyMetadata(default(string)));

        /// <summary>
        /// The HTML from Html is served from memory under this fixed URL. A resource handler is
        /// registered for it, the browser loads it, and the handler is removed again.
        /// </summary>
        private readonly string _resourcename = "http://content.example";

        /// <summary>
        ///     Identifies the <see cref="ScriptProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScriptProperty =
            DependencyProperty.Register("Script", typeof(string), typeof(WebBrowser),
                new PropertyMetadata(default(string), OnScriptChanged));

        /// <summary>
        ///     Identifies the <see cref="InterceptNavigateCommandProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InterceptNavigateCommandProperty =
            DependencyProperty.Register("InterceptNavigateCommand", typeof(ICommand), typeof(WebBrowser),
                new PropertyMetadata(null));

        /// <summary>
        ///     Gets or sets the HTML content of this control, which is loaded once the browser has been initialized.
        /// </summary>
        public string Html
        {
            get => (string) GetValue(HtmlProperty);
            set => SetValue(HtmlProperty, value);
        }

        /// <summary>
        ///     Gets or sets the <see cref="ICommand"/> to be invoked if browsing is being initiated.
        /// </summary>
        public ICommand InterceptNavigateCommand
        {
            get => (ICommand) GetValue(InterceptNavigateCommandProperty);
            set => SetValue(InterceptNavigateCommandProperty, value);
        }

        /// <summary>
        ///     Gets or sets the javascript source to be rendered on the website
        /// </summary>
        public string Script
        {
            get => (string) GetValue(ScriptProperty);
            set => SetValue(ScriptProperty, value);
        }

        static WebBrowser()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WebBrowser),
                new FrameworkPropertyMetadata(typeof(WebBrowser)));
        }

        /// <summary>
        ///     Clears all cookies
        /// </summary>
        protected async Task ClearCookies()
        {
            // Both the global store and the browser's own cookie manager are cleared. _browser
            // must already be set by OnApplyTemplate, otherwise this throws.
            await ClearCookies(Cef.GetGlobalCookieManager());
            await ClearCookies(_browser.GetCookieManager());
        }

        private static async Task ClearCookies(ICookieManager cookieManager)
        {
            // Deletes all cookies at once. The visitor then marks any cookie still visited for
            // deletion, and the flush writes the result to the persistent store.
            await cookieManager.DeleteCookiesAsync();
            var deletionCookieVisitor = new DeletionCookieVisitor();
            cookieManager.VisitAllCookies(deletionCookieVisitor);
            await cookieManager.FlushStoreAsync();
        }

        /// <summary>
        ///     Returns a list of cookies to the current URL.
        /// </summary>
        protected async Task<CookieCollection> GetCookies(string url)
        {
            // includeHttpOnly is true, so HttpOnly cookies for the URL are returned too. The
            // visitor's Task completes after the last cookie has been visited.
            var cookieVisitor = new TaskCookieVisitor();
            _browser.GetCookieManager().VisitUrlCookies(url, true, cookieVisitor);

            // r.Result rethrows if the visitor task faulted. ConfigureAwait(false) lets the
            // conversion finish off the UI thread, and nothing after it touches the UI.
            var ret = await cookieVisitor.Task.ContinueWith(r =>
            {
                var list = new CookieCollection();
                // Only name, value, path and domain are copied. Expiry and the secure and HttpOnly
                // flags are not carried over.
                foreach (var c in r.Result)
                    list.Add(new System.Net.Cookie(c.Name, c.Value, c.Path, c.Domain));

                return list;
            }).ConfigureAwait(false);

            return ret;
        }

        /// <summary>
        ///     Gets the raw HTML of the current DOM of the website.
        /// </summary>
        protected Task<string> GetSourceAsync()
        {
            return _browser.GetSourceAsync();
        }

        /// <summary>
        ///     Initializes the CEF subsystem with the application's user agent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
            // NoInlining keeps the CefSharp types used here out of the caller's body. They are
            // resolved only when this method is JIT-compiled, so an assembly resolver such as
            // ResolveAssembly can be registered first.
            var settings = new CefSettings();
            // The user agent is a fixed prefix plus the entry assembly's version. The ! means a
            // null entry assembly throws here.
            settings.UserAgent = "TIASelectionTool/" + Assembly.GetEntryAssembly()!.GetAssemblyVersion();

            // Must run once, before any ChromiumWebBrowser is created. The dependency check
            // verifies that the native CEF files are present.
            Cef.Initialize(settings, performDependencyCheck: true);
        }

        /// <summary>
        ///     Directs the WebBrowser to load a page behind the given <see cref="url"/>.
        /// </summary>
        /// <param name="url">The target/source to be loaded.</param>
        protected void NavigateTo(string url)
        {
            _browser.Load(url);
        }

        /// <summary>When overridden in a derived class, is invoked whenever application code or internal processes (such as rebuilding layout) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.</summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a ChromiumWebBrowser named PART_Browser. Without one the
            // control stays inert, and members that use _browser throw.
            _browser = GetTemplateChild("PART_Browser") as ChromiumWebBrowser;

            if (_browser == null)
                return;

            _browser.IsBrowserInitializedChanged += OnInitialized;
            _browser.LoadingStateChanged += OnBrowserLoadingStateChanged;
            _browser.RequestHandler = new InterceptNavigateRequestHandler(this);
            _browser.DownloadHandler = new DownloadHandler();
        }

        /// <summary>
        ///     Invoked before the browser navigates to a URL.
        /// </summary>
        protected virtual void OnBeforeNavigate(string requestUrl, string method, bool isFormSubmit)
        {
        }

        /// <summary>
        ///     Invoked once the browser has been initialized.
        /// </summary>
        protected virtual void OnBrowserLoaded()
        {
        }

        private void OnBrowserLoadingStateChanged(object? sender, LoadingStateChangedEventArgs e)
        {
            // Continues only when loading has finished and the main frame can run script.
            // Otherwise both the script and OnWebsiteLoaded are skipped for this event.
            if (e.IsLoading || !_browser.CanExecuteJavascriptInMainFrame)
                return;

            // A null or whitespace-only script is not executed. _script holds the last value
            // copied from Script.
            if (!string.IsNullOrWhiteSpace(_script))
                _browser?.ExecuteScriptAsyncWhenPageLoaded(_script);

            OnWebsiteLoaded();
        }

        private void OnInitialized(object? sender, DependencyPropertyChangedEventArgs e)
        {
            // This event fires on both transitions; only the change to initialized proceeds.
            if (!_browser.IsBrowserInitialized)
                return;

            // With null Html nothing is loaded, but OnBrowserLoaded is still called.
            if (Html != null)
            {
                // Html is encoded as UTF-8. The handler must be registered before Load so that the
                // request for _resourcename is answered from memory.
                var html = new MemoryStream(Encoding.UTF8.GetBytes(Html));
                // The handler is registered for one use and removes itself once the request is served.
                _browser.RegisterResourceHandler(_resourcename, html, "text/html", oneTimeUse: true);
                _browser.Load(_resourcename);
            }

            OnBrowserLoaded();
        }

        /// <summary>
        ///     Invoked if any HTTP POST has been triggered. In case an HTTP POST is executed from the browser, the recent
        ///     <see cref="url"/> is sent, just as the <see cref="postData"/> sent to it. Therefore, correlation of those two
        ///     cannot be guaranteed.
        /// </summary>
        /// <param name="url">The URL at which the POST has been triggered.</param>
        /// <param name="postData">The <code>URL/form</code> encoded data, see https://en.wikipedia.org/wiki/POST_(HTTP)</param>
        protected virtual void OnPost(string url, string postData)
        {
        }

        private static void OnScriptChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WebBrowser) d).UpdateScript();
        }

        /// <summary>
        ///     Invoked once the website has finished loading.
        /// </summary>
        protected virtual void OnWebsiteLoaded()
        {
        }

        /// <summary>
        /// Resolves the CefSharp assembly in case it was not found because it was not loaded.
        /// </summary>
        public static Assembly? ResolveAssembly(object? sender, ResolveEventArgs args)
        {
            //Hack: This is a workaround for the problem that CefSharp is not being loaded even though it is referenced.

            if (!args.Name.StartsWith("CefSharp"))
            {
                // Returning null leaves every non-CefSharp assembly to the default resolution.
                return null;
            }

            // Keeps the simple name before the first comma and appends ".dll", e.g.
            // "CefSharp.Core, Version=…" becomes "CefSharp.Core.dll".
            var assemblyName = args.Name.Split(new[] { ',' }, 2)[0] + ".dll";
            var basePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            if (basePath == null)
            {
                return null;
            }

            var path = Path.Combine(basePath, assemblyName);

            // Loads only from the application base directory and returns null when the file is
            // absent.
            return !File.Exists(path) ? null : Assembly.LoadFrom(path);
        }

        private void UpdateScript()
        {
            // The copy is executed after the next completed page load, not immediately when Script
            // changes.
            _script = Script;
        }

        private string? _script;
        private ChromiumWebBrowser _browser;

        private sealed class DeletionCookieVisitor : ICookieVisitor
        {
            public void Dispose()
            {
            }

            public bool Visit(CefSharp.Cookie cookie, int count, int total, ref bool deleteCookie)
            {
                // Marks every visited cookie for deletion and returns true to go on with the rest.
                deleteCookie = true;
                return true;
            }
        }

        private sealed class InterceptNavigateRequestHandler : RequestHandler
        {
            public InterceptNavigateRequestHandler(WebBrowser browser)
            {
                _browser = browser;
                // The command is read once, when the handler is created in OnApplyTemplate. A
                // command assigned later is not seen here.
                _command = browser.InterceptNavigateCommand;
                _configuration = ServiceLocator.Current.GetInstance<IConfiguration>();
            }

            protected override bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port,
                string realm,
                string scheme, IAuthCallback callback)
            {
                // DynamicTstCloudUrl must be absolute or the Uri constructor throws. Only the host
                // is compared, case-insensitively; scheme and port are ignored.
                var dynamicTstCloudUrl = new Uri(_configuration.DynamicTstCloudUrl, UriKind.Absolute);
                if (host.Equals(dynamicTstCloudUrl.Host, StringComparison.OrdinalIgnoreCase))
                {
                    // The configured credentials answer challenges only from that host. Returning
                    // false for any other host lets CEF cancel the authentication request.
                    callback.Continue(_configuration["BasicAuthDefaultUser"], _configuration["BasicAuthDefaultPassword"]);
                    return true;
                }

                return false;
            }

            protected override IResourceRequestHandler? GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload,
                string requestInitiator, ref bool disableDefaultHandling)
            {
                // Only POSTs with a body are reported. Default handling continues in every case.
                if (request.Method == "POST" && request.PostData != null)
                {
                    // Each post element becomes one line. A file element contributes its path and
                    // bytes are decoded as UTF-8. An element with neither yields null, which
                    // string.Join writes as an empty line.
                    var postData = string.Join(Environment.NewLine, request.PostData.Elements.Select(x =>
                    {
                        if (string.IsNullOrWhiteSpace(x.File))
                            return x.Bytes == null ? null : Encoding.UTF8.GetString(x.Bytes);

                        return x.File;
                    }));

                    // OnPost runs before the command, and both receive the same text.
                    _browser.OnPost(request.Url, postData);

                    if (_command != null)
                    {
                        // The tuple holds (postData, url), the reverse of OnPost's parameter
                        // order.
                        var args = new Tuple<string, string>(postData, request.Url);
                        if (_command.CanExecute(args))
                            _command.Execute(args);
                    }
                }

                return base.GetResourceRequestHandler(chromiumWebBrowser, browser, frame, request, isNavigation, isDownload, requestInitiator, ref disableDefaultHandling);
            }

            protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
            {
                // Returning true cancels back and forward navigation, and OnBeforeNavigate is not
                // raised for it.
                if (request.TransitionType.HasFlag(TransitionType.ForwardBack))
                    return true;

                _browser.OnBeforeNavigate(request.Url, request.Method, request.TransitionType.HasFlag(TransitionType.FormSubmit));
                return base.OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);
            }

            private readonly WebBrowser _browser;
            private readonly ICommand? _command;
            private readonly IConfiguration _configuration;
        }

        private sealed class DownloadHandler : IDownloadHandler
        {
            [UsedImplicitly]
            public event EventHandler<DownloadItem>? OnBeforeDownloadFired;

            [UsedImplicitly]
            public event EventHandler<DownloadItem>? OnDownloadUpdatedFired;

            public bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod)
            {
                return true;
            }

            public bool OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
            {
                OnBeforeDownloadFired?.Invoke(this, downloadItem);

                // A disposed callback can no longer continue, so false is returned. Otherwise the
                // callback is disposed after use, and the user picks the target in a save dialog
                // seeded with the suggested name.
                if (callback.IsDisposed)
                    return false;

                using (callback)
                {
                    callback.Continue(downloadItem.SuggestedFileName, showDialog: true);
                }

                return true;
            }

            public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
            {
                OnDownloadUpdatedFired?.Invoke(this, downloadItem);
            }
        }
    }
}
