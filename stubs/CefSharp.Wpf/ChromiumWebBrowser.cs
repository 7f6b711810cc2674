// Stand-in for CefSharp.Wpf.ChromiumWebBrowser (see CefSharp.Wpf.csproj): it has no HTML engine and no
// JavaScript; it loads resources registered in memory and local files, shows their source, and asks its
// request handler before each navigation, as the real browser does.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl, IWebBrowser, IBrowser, IFrame
    {
        private readonly ConcurrentDictionary<string, byte[]> _resources = new ConcurrentDictionary<string, byte[]>();
        private readonly ConcurrentDictionary<string, bool> _oneTimeUse = new ConcurrentDictionary<string, bool>();
        private readonly List<string> _pendingScripts = new List<string>();
        private string _source = string.Empty;
        private bool _isBrowserInitialized;

        public ChromiumWebBrowser()
        {
            // Initialization is reported as soon as the control is loaded. CefSharp reports it
            // only once the underlying browser has been created.
            Loaded += (_, _) => SetInitialized(true);
        }

        public event DependencyPropertyChangedEventHandler IsBrowserInitializedChanged;

        public event System.EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public string Address { get; private set; }

        public bool IsBrowserInitialized => _isBrowserInitialized;

        /// <summary>
        /// There is no script engine in this stand-in.
        /// </summary>
        public bool CanExecuteJavascriptInMainFrame => false;

        /// <summary>
        /// gets the scripts handed to ExecuteScriptAsyncWhenPageLoaded (kept, as nothing can run them here)
        /// </summary>
        public IReadOnlyList<string> PendingScripts => _pendingScripts;

        public IRequestHandler RequestHandler { get; set; }

        /// <summary>
        /// Nothing in this stub ever consults this handler. CefSharp asks it whenever a download
        /// starts.
        /// </summary>
        public IDownloadHandler DownloadHandler { get; set; }

        IFrame IBrowser.MainFrame => this;

        string IFrame.Url => Address;

        bool IFrame.IsMain => true;

        public ICookieManager GetCookieManager() => Cef.GetGlobalCookieManager();

        public void RegisterResourceHandler(string url, Stream stream, string mimeType = "text/html", bool oneTimeUse = false)
        {
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            _resources[url] = memory.ToArray();
            _oneTimeUse[url] = oneTimeUse;
        }

        public void UnRegisterResourceHandler(string url)
        {
            _resources.TryRemove(url, out _);
        }

        /// <summary>
        /// Navigates to the address, unless the request handler cancels it; a registered resource or a local
        /// file becomes the page source.
        /// </summary>
        public void Load(string url)
        {
            var request = new Request(url, "GET", TransitionType.Explicit);
            if (RequestHandler != null)
            {
                if (RequestHandler.OnBeforeBrowse(this, this, this, request, false, false))
                {
                    return;
                }

                var disableDefaultHandling = false;
                // The returned handler and disableDefaultHandling are ignored, and OnBeforeBrowse
                // always receives false for userGesture and isRedirect. CefSharp uses a returned
                // handler to serve the request.
                RequestHandler.GetResourceRequestHandler(this, this, this, request, true, false, null, ref disableDefaultHandling);
            }

            Address = url;
            // Both loading events are raised synchronously inside Load, on the calling thread.
            // CefSharp raises them later, from a CEF thread.
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(this, true));
            _source = ReadSource(url);
            Content = new TextBox { Text = _source, IsReadOnly = true, TextWrapping = TextWrapping.Wrap };
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(this, false));
        }

        public Task<string> GetSourceAsync() => Task.FromResult(_source);

        public void ExecuteScriptAsyncWhenPageLoaded(string script, bool oneTime = true)
        {
            _pendingScripts.Add(script);
        }

        private string ReadSource(string url)
        {
            if (_resources.TryGetValue(url, out var bytes))
            {
                if (_oneTimeUse.TryGetValue(url, out var oneTime) && oneTime)
                {
                    UnRegisterResourceHandler(url);
                }

                return System.Text.Encoding.UTF8.GetString(bytes);
            }

            if (System.Uri.TryCreate(url, System.UriKind.Absolute, out var uri) && uri.IsFile && File.Exists(uri.LocalPath))
            {
                return File.ReadAllText(uri.LocalPath);
            }

            // An address that is neither registered nor a file gives an empty page with no error.
            // CefSharp reports a load error instead.
            return File.Exists(url) ? File.ReadAllText(url) : string.Empty;
        }

        private void SetInitialized(bool value)
        {
            if (_isBrowserInitialized == value)
            {
                return;
            }

            _isBrowserInitialized = value;
            IsBrowserInitializedChanged?.Invoke(this, new DependencyPropertyChangedEventArgs(IsEnabledProperty, !value, value));
        }

        private sealed class Request : IRequest
        {
            public Request(string url, string method, TransitionType transitionType)
            {
                Url = url;
                Method = method;
                TransitionType = transitionType;
            }

            public string Url { get; }

            public string Method { get; }

            public IPostData PostData => null;

            public TransitionType TransitionType { get; }
        }
    }
}
