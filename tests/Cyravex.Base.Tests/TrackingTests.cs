/*
 * Tests the tracking service end to end. An HttpListener on a free loopback port receives the POST
 * the service sends once a device is created inside a committed transaction, and the test checks
 * the method, the user agent and the JSON body. The services the tracking classes fetch are mocks
 * held in a dictionary-backed locator that is installed globally before the tracking service is
 * built. A second test checks that PageData gives no template when it is built without a module.
 */
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.SelectionTool.ChangeTracking;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Tracking.Models.PageReady;
using Cyravex.Base.Tracking.Services;
using Cyravex.Base.Web;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Cyravex.Transaction;
using Moq;
using Xunit;

namespace Cyravex.Base.Tests;

/// <summary>
/// The tracking service watches the solution graph's change tracking: a device created in a committed transaction
/// is posted as a "device.create" event to the tracking address, here a listener on this machine named by the
/// TrackingUrl setting.
/// </summary>
[Collection("ServiceLocator")]
public class TrackingTests
{
    [Fact]
    public async Task ADeviceCreatedInATransactionIsPostedToTheTrackingAddress()
    {
        // FreePort asks the OS for an unused port, which the listener then binds.
        var port = FreePort();
        using var listener = new HttpListener();
        // The prefix equals the TrackingUrl returned at 145, so the service's post reaches this
        // listener.
        listener.Prefixes.Add($"http://127.0.0.1:{port}/track/");
        listener.Start();

        // A random id, so the sessionid in the body can only have come from this test's
        // IAppComponent.
        var sessionId = Guid.NewGuid();
        var appSettings = new Mock<IAppSettings>();
        appSettings.Setup(s => s.Get(AppSettingsConstants.TrackingUrl)).Returns($"http://127.0.0.1:{port}/track/");
        appSettings.Setup(s => s.ApplicationTitle).Returns("Selection Tool");
        appSettings.Setup(s => s.AppVersion).Returns("1.2");
        appSettings.Setup(s => s.DeviceId).Returns("tst-device");
        var locale = new Mock<ILocaleAppComponent>();
        // Culture "de-DE" is expected to show up as page.language "de" in the body.
        locale.Setup(l => l.CurrentCulture).Returns(new CultureInfo("de-DE"));
        var appComponent = new Mock<IAppComponent>();
        appComponent.Setup(a => a.SessionId).Returns(sessionId);
        // Keyed by interface type; a mock with no setups returns default values for whatever the
        // tracking code asks of it.
        var services = new Dictionary<Type, object>
        {
            [typeof(IStateMachineClientApplication)] = new Mock<IStateMachineClientApplication>().Object,
            [typeof(IStateMachineClientBusiness)] = new Mock<IStateMachineClientBusiness>().Object,
            [typeof(IAppComponent)] = appComponent.Object,
            [typeof(ILocaleAppComponent)] = locale.Object,
            [typeof(IAppSettings)] = appSettings.Object,
            [typeof(ICommercialService)] = new Mock<ICommercialService>().Object,
            [typeof(IEnvironmentService)] = new Mock<IEnvironmentService>().Object,
            [typeof(IApplicationMode)] = new Mock<IApplicationMode>().Object,
        };
        var locator = new Locator(services);
        // Installed before the tracking service is created, so any lookups it makes on
        // construction already resolve.
        ServiceLocator.SetLocatorProvider(() => locator);

        var graph = new SolutionGraph();
        var project = graph.CreateProject(graph.CreateSolution("S"), "P");
        var changeTracking = new ChangeTrackingService();
        // The graph is registered with the manager before any change is made, so the device
        // creation below is recorded.
        changeTracking.Manager.RegisterSubject(graph);
        using var trackingService = new TstTrackingService(changeTracking, appSettings.Object);

        // Begin, create and Commit run in this order so that the device creation falls inside the
        // transaction whose commit produces the event.
        changeTracking.Manager.Transaction.Begin("Device.Create");
        var device = graph.CreateDevice(project, "Station", "S7_1500");
        changeTracking.Manager.Commit(new TransactionContext("Device.Create", null, null));

        var contextTask = listener.GetContextAsync();
        // WhenAny returns whichever task finishes first; if the 20-second delay wins, Assert.Same
        // fails instead of the test waiting forever.
        Assert.Same(contextTask, await Task.WhenAny(contextTask, Task.Delay(TimeSpan.FromSeconds(20))));
        var context = await contextTask;
        using var body = JsonDocument.Parse(await new StreamReader(context.Request.InputStream).ReadToEndAsync());
        // Closing the response lets the client's request finish.
        context.Response.Close();

        Assert.Equal("POST", context.Request.HttpMethod);
        // "1.2" comes from the AppVersion setup.
        Assert.Equal("SelectionTool/1.2", context.Request.UserAgent);
        var root = body.RootElement;
        Assert.Equal("device.create", root.GetProperty("action").GetString());
        Assert.Equal(sessionId, root.GetProperty("sessionid").GetGuid());
        var data = root.GetProperty("data");
        Assert.Equal(device.Id, data.GetProperty("deviceId").GetString());
        Assert.Equal("S7_1500", data.GetProperty("technicalDeviceName").GetString());
        Assert.Equal("de", data.GetProperty("page").GetProperty("language").GetString());
        // No login state is mocked, and the expected status is "logged_out".
        Assert.Equal("logged_out", data.GetProperty("user").GetProperty("loginStatus").GetString());
    }

    [Fact]
    public void APageWithAStateButNoModuleHasNoTemplate()
    {
        var locale = Mock.Of<ILocaleAppComponent>(l => l.CurrentCulture == new CultureInfo("en-US"));

        // Built with a state mock, the device type "S7_1500" and null for the remaining arguments.
        var page = new PageData(Mock.Of<IStateMachineClientBusiness>(), locale, Mock.Of<IState>(), null, "S7_1500", null);

        Assert.Null(page.Template);
    }

    /// <summary>The host's locator, holding the services that the tracking classes ask for.</summary>
    private sealed class Locator(Dictionary<Type, object> services) : IServiceLocator
    {
        /// <summary>
        /// GetValueOrDefault returns null for types not in the dictionary.
        /// </summary>
        public object GetService(Type serviceType) => services.GetValueOrDefault(serviceType);
        public object GetInstance(Type serviceType) => GetService(serviceType);
        public object GetInstance(Type serviceType, string key) => GetService(serviceType);
        public TService GetInstance<TService>() => (TService)GetService(typeof(TService));
        public TService GetInstance<TService>(string key) => GetInstance<TService>();
        public TService TryGetInstance<TService>() => GetInstance<TService>();
        public TService TryGetInstance<TService>(string key) => GetInstance<TService>();
        public IEnumerable<object> GetAllInstances(Type serviceType) => [GetService(serviceType)];
        public IEnumerable<TService> GetAllInstances<TService>() => [GetInstance<TService>()];
    }

    private static int FreePort()
    {
        // Port 0 makes the OS choose a free port, which is read back from the bound endpoint.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        // The probe is stopped so the HttpListener can bind the same port.
        probe.Stop();
        return port;
    }
}
