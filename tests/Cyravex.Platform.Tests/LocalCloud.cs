/*
 * A test HTTP server inside the process, plus the program's own HTTP stack pointed at it. The
 * constructor first picks a free loopback port and starts an HttpListener with a background loop
 * that serves requests. It then builds the Settings, installs them into the global Locator, and
 * only after that creates the URL, cookie and HTTP services that read them. Each request is
 * recorded under a lock before the handler's status, content type and body are written back.
 * Dispose closes the listener, which ends the loop.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Cyravex.Base.Web;
using Cyravex.Business.Configuration;
using Cyravex.SelectionTool.Platform.Services;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.ServiceLocation;

namespace Cyravex.Platform.Tests;

/// <summary>
/// The cloud as the tests play it: a listener on 127.0.0.1 that records each request and answers it through a handler;
/// the program's settings point its connection at it (connection code "Cyravex" with that address as the dynamic cloud
/// url), and the program's own HTTP chain (UrlService, CookieService, DesktopHttpClientFactory, HttpService) talks to it.
/// </summary>
internal sealed class LocalCloud : IDisposable
{
    private readonly HttpListener _listener = new();
    /// <summary>
    /// Called on the listener's loop for every request. An exception from it leaves ServeAsync, and
    /// no later request is answered.
    /// </summary>
    private readonly Func<Request, (int Status, string ContentType, byte[] Body)> _answer;

    public LocalCloud(Func<Request, (int Status, string ContentType, byte[] Body)> answer)
    {
        _answer = answer;
        var port = FreePort();
        BaseUrl = $"http://127.0.0.1:{port}";
        _listener.Prefixes.Add(BaseUrl + "/");
        _listener.Start();
        // Fire-and-forget: the loop's task is discarded and ends when the listener closes.
        _ = Task.Run(ServeAsync);

        Configuration = new Settings(new Dictionary<string, string>
        {
            ["ConnectionCode"] = nameof(WebConstants.Environments.Cyravex),
            ["DynamicTstCloudUrl"] = BaseUrl,
            ["MallBaseUrl"] = BaseUrl + "/mall",
        });
        // Replaces the whole global locator with one that holds only IConfiguration. Anything
        // installed earlier, such as a catalogue mock, is gone after this.
        Locator.Install(new Dictionary<Type, object> { [typeof(IConfiguration)] = Configuration });

        // UrlService reads Configuration, so it is built after the settings exist. The cookie and
        // HTTP services build on it in turn.
        UrlService = new UrlService(Configuration);
        var cookieService = new CookieService(UrlService);
        HttpService = new HttpService(cookieService, new DesktopHttpClientFactory(cookieService, new UpdaterAuthProvider(Configuration)),
            new WebResponseDeserializer());
    }

    public string BaseUrl { get; }

    public Settings Configuration { get; }

    public UrlService UrlService { get; }

    public HttpService HttpService { get; }

    /// <summary>The requests received so far (a copy; the listener adds to it from its own thread).</summary>
    public List<Request> Requests
    {
        get
        {
            lock (_requests)
            {
                // Returns a snapshot taken under the same lock the loop uses, so callers can
                // enumerate it while new requests arrive.
                return _requests.ToList();
            }
        }
    }

    private readonly List<Request> _requests = new();

    /// <summary>A JSON answer wrapped as the cloud API wraps it (WebResponseBase.DataContent).</summary>
    public static (int, string, byte[]) Json(object dataContent) =>
        (200, "application/json", Encoding.UTF8.GetBytes(System.Text.Json.JsonSerializer.Serialize(new { DataContent = dataContent })));

    public void Dispose() => _listener.Close();

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                // Closing the listener makes GetContextAsync throw.
                context = await _listener.GetContextAsync();
            }
            catch (Exception) when (!_listener.IsListening)
            {
                return;
            }

            using var body = new MemoryStream();
            // The full body is read before the request is recorded, so Request.Text holds the
            // whole payload.
            await context.Request.InputStream.CopyToAsync(body);
            // Path is AbsolutePath without the query. The query is kept separately with its
            // leading "?", for example "?a=1&b=2".
            var request = new Request(context.Request.HttpMethod, context.Request.Url!.AbsolutePath, body.ToArray(), context.Request.Url.Query);
            lock (_requests)
            {
                _requests.Add(request);
            }

            // The handler runs after recording, so a request is visible in Requests whatever the
            // answer is.
            var (status, contentType, bytes) = _answer(request);
            context.Response.StatusCode = status;
            if (contentType != null)
            {
                context.Response.ContentType = contentType;
            }

            // A null body is sent as an empty one.
            await context.Response.OutputStream.WriteAsync(bytes ?? []);
            // Close ends the response and sends it to the client.
            context.Response.Close();
        }
    }

    /// <summary>
    /// Binding port 0 lets the OS choose a free loopback port. Stopping the probe frees the port
    /// for the HttpListener.
    /// </summary>
    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    internal sealed record Request(string Method, string Path, byte[] Body, string Query = "")
    {
        /// <summary>
        /// Decodes the recorded body as UTF-8 for JSON parsing in the tests.
        /// </summary>
        public string Text => Encoding.UTF8.GetString(Body);
    }

    /// <summary>The program's settings, by name (the configuration that 267 registers reads them the same way).</summary>
    internal sealed class Settings(Dictionary<string, string> values) : IConfiguration
    {
        /// <summary>
        /// The dictionary is mutable and read on every access, so keys a test adds after
        /// construction are seen by later reads.
        /// </summary>
        public Dictionary<string, string> Values { get; } = values;
        public string this[string settingsName] => Values.GetValueOrDefault(settingsName);
        public string ActualEditionFilePath => this[nameof(ActualEditionFilePath)];
        public string BreakingNewsFile => this[nameof(BreakingNewsFile)];
        public string ConnectionCode => this[nameof(ConnectionCode)];
        public string DynamicTstCloudUrl => this[nameof(DynamicTstCloudUrl)];
        public string DataFolderPath => this[nameof(DataFolderPath)];
        public string ExportGraphicsPath => this[nameof(ExportGraphicsPath)];
        public string FeatureConditionsFile => this[nameof(FeatureConditionsFile)];
        public string GraphicsPath => this[nameof(GraphicsPath)];
        public string IpcCapdFile => this[nameof(IpcCapdFile)];
        public string LogFilePath => this[nameof(LogFilePath)];
        public string MedapsHtmFilePath => this[nameof(MedapsHtmFilePath)];
        public string MediaInformationsFile => this[nameof(MediaInformationsFile)];
        public string MediaInformationsPath => this[nameof(MediaInformationsPath)];
        public string NetworkGraphicsPath => this[nameof(NetworkGraphicsPath)];
        public string ExtractedGraphicsPath => this[nameof(ExtractedGraphicsPath)];
        public string OriginalRemoteNet => this[nameof(OriginalRemoteNet)];
        public string SharedContentPath => this[nameof(SharedContentPath)];
        public string TargetServer => this[nameof(TargetServer)];
        public string VirtualDirectoryRootPath => this[nameof(VirtualDirectoryRootPath)];
        public string QuadatoExportApiProductionDomain => this[nameof(QuadatoExportApiProductionDomain)];
        public string QuadatoExportApiProductionPath => this[nameof(QuadatoExportApiProductionPath)];
    }
}

/// <summary>The host's service locator, holding the services that the platform's classes ask it for.</summary>
internal sealed class Locator(Dictionary<Type, object> services) : IServiceLocator
{
    public Dictionary<Type, object> Services { get; } = services;
    public object GetService(Type serviceType) => Services.GetValueOrDefault(serviceType);
    public object GetInstance(Type serviceType) => GetService(serviceType);
    public object GetInstance(Type serviceType, string key) => GetService(serviceType);
    public TService GetInstance<TService>() => (TService)GetService(typeof(TService));
    public TService GetInstance<TService>(string key) => GetInstance<TService>();
    public TService TryGetInstance<TService>() => GetInstance<TService>();
    public TService TryGetInstance<TService>(string key) => GetInstance<TService>();
    public IEnumerable<object> GetAllInstances(Type serviceType) => [GetService(serviceType)];
    public IEnumerable<TService> GetAllInstances<TService>() => [GetInstance<TService>()];

    public static Locator Current { get; private set; }

    /// <summary>
    /// Install replaces both Current and the global provider, so the most recent call wins for
    /// every caller.
    /// </summary>
    public static void Install(Dictionary<Type, object> services)
    {
        var locator = new Locator(services);
        Current = locator;
        // The lambda captures this locator, so the provider keeps returning it until the next
        // Install.
        ServiceLocator.SetLocatorProvider(() => locator);
    }
}
