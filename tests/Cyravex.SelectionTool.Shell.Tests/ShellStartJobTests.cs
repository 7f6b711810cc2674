/*
 * Checks the shell's start-up in two ways. Facts marked WpfRuntimeFact build a UiBootstrapper,
 * configure its Unity container and call its protected steps by reflection. Plain facts read what
 * the build places beside the shell: the licence popup's XAML bindings, the app config, the
 * binary-to-XML converter and the plug-in folders. Each bootstrapper fact must go through
 * ConfiguredBootstrapper first: it sets the launcher's settings types, a synchronization context,
 * the logger, the container and the module catalog, and then calls ConfigureContainer.
 * ShellTestPlugin and ShellTestModule give the plug-in loader one plug-in with one module.
 */
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Business.App;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Microsoft.Extensions.DependencyInjection;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Settings;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Messaging;
using Cyravex.Rule;
using Cyravex.SelectionTool.Program.Modules.AboutLicense;
using Cyravex.SelectionTool.MainUIModule;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using Moq;
using Unity;
using Xunit;

namespace Cyravex.SelectionTool.Shell.Tests;

/// <summary>
/// The shell's bootstrapper derives from Prism's WPF bootstrapper (its shell is a DependencyObject), so it can't be
/// loaded without the WPF runtime: its jobs run where PresentationFramework loads and are skipped here. The licence
/// popup's bindings, the settings and what the build lays out beside the shell are checked here.
/// </summary>
public class ShellStartJobTests
{
    /// <summary>The shell's build output: the test's own output folder mirrors it (bin/configuration/framework).</summary>
    private static readonly string ShellOutput = AppContext.BaseDirectory.Replace(Path.Combine("tests", "Cyravex.SelectionTool.Shell.Tests"), "267_CyravexSelectionToolMainUIModule");

    [WpfRuntimeFact]
    public void ContainerConfigurationResolvesTheServicesTheJobsUse()
    {
        // ConfigureContainer has already run, so what resolves from the container shows what the
        // bootstrapper registered.
        var bootstrapper = ConfiguredBootstrapper(new Mock<IAppLaunch>(), out var container);

        Assert.NotNull(container.Resolve<IRulesEngine>());
        Assert.NotNull(container.Resolve<IConfiguration>());
        Assert.NotNull(container.Resolve<IFilterValueSerializer>());
        Assert.NotNull(container.Resolve<ICustomAppSettings>());
        Assert.IsType<AppSettings>(container.Resolve<IAppSettingsExtension>());
        // Both resolutions of the settings give the same instance.
        Assert.Same(container.Resolve<IAppSettings>(), container.Resolve<IAppSettings>());
        // A service behind several interfaces is one instance.
        Assert.Same(container.Resolve<ISolutionGraph>(), container.Resolve<Cyravex.Graph.IGraph>());

        // The messenger is built over the container's own event aggregator: a published message reaches a subscriber.
        string received = null;
        var messenger = container.Resolve<IMessenger>();
        messenger.Subscribe<string>(message => received = message);
        // The assert right after Publish expects the message to be delivered before Publish
        // returns.
        messenger.Publish("loaded");
        Assert.Equal("loaded", received);
        Assert.NotNull(bootstrapper);
    }

    [WpfRuntimeFact]
    public void ModuleCatalogHoldsEveryModuleInOrderPlusThePluginsModules()
    {
        var launch = new Mock<IAppLaunch>();
        var plugin = new ShellTestPlugin();
        var loader = new Mock<IPluginAssembliesLoader>();
        // The loader hands on one plug-in instance and its type, with no cloud plug-ins,
        // assemblies or exceptions, so the catalog gains only that plug-in's modules.
        loader.SetupGet(pluginLoader => pluginLoader.PluginInstances).Returns([plugin]);
        loader.SetupGet(pluginLoader => pluginLoader.PluginInstancesCloud).Returns([]);
        loader.SetupGet(pluginLoader => pluginLoader.PluginAssemblies).Returns([]);
        loader.SetupGet(pluginLoader => pluginLoader.PluginTypes).Returns([typeof(ShellTestPlugin)]);
        loader.SetupGet(pluginLoader => pluginLoader.Exceptions).Returns([]);
        // The launcher returns this loader whatever arguments the bootstrapper passes.
        launch.Setup(appLaunch => appLaunch.GetPluginAssembliesLoader(It.IsAny<IAppAssemblyService>(), It.IsAny<IConfiguration>(), It.IsAny<IApplicationMode>()))
              .Returns(loader.Object);
        var bootstrapper = ConfiguredBootstrapper(launch, out _);
        // ModuleCatalog is a non-public property of Prism's UnityBootstrapper, read by reflection;
        // it is the catalog that ConfiguredBootstrapper set.
        var catalog = (ModuleCatalog)typeof(UnityBootstrapper).GetProperty("ModuleCatalog", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(bootstrapper);

        // The catalog is configured before the service locator, and the plug-in's Configured flag
        // is checked only after both steps.
        Invoke(bootstrapper, "ConfigureModuleCatalog");
        Invoke(bootstrapper, "ConfigureServiceLocator");

        var names = catalog.Modules.Select(module => module.ModuleName).ToList();
        // Modules listed before AppModuleStart are dropped, so the count covers only the app's own
        // list and the plug-in's module.
        var appModules = names.SkipWhile(name => name != "AppModuleStart").ToList();
        // The 71 modules that ConfigureModuleCatalog adds, in order, then the plug-in's module.
        Assert.Equal(72, appModules.Count);
        Assert.Equal(["AppModuleStart", "ArticleSelectorModule", "ExistingDeviceSelectorModule"], appModules.Take(3));
        // Index 70 is the 71st module, the last of the app's own modules before the plug-in's.
        Assert.Equal("SemanticNetConfiguratorModule", appModules[70]);
        Assert.Contains("ProjectsModule", appModules);
        Assert.Contains("TiaPortalOpennessModule", appModules);
        // The plug-in's module comes last, and its type name contains ShellTestModule.
        Assert.Contains(nameof(ShellTestModule), catalog.Modules.Last().ModuleType);
        Assert.True(plugin.Configured);
    }

    [WpfRuntimeFact]
    public void AgreeingToTheLicenceGoesOnAndDecliningShutsDown()
    {
        // Each answer gets a new bootstrapper and container. Agreed should set the agreement and
        // never shut down; Declined should leave the agreement false and shut down once.
        foreach (var (answer, agreed) in new[] { (PopupCloseStates.Agreed, true), (PopupCloseStates.Declined, false) })
        {
            var launch = new Mock<IAppLaunch>();
            ConfiguredBootstrapper(launch, out var container, out var bootstrapper);
            var popupService = new Mock<IPopupService>();
            popupService.Setup(service => service.ShowModal<Cyravex.SelectionTool.Program.Modules.AboutLicense.Views.StartupLicensePopup>(It.IsAny<object>(), null))
                        .Returns(new PopupResult<object>(answer, null));
            // Registered after ConfigureContainer, so the container resolves this mock as the
            // popup service.
            container.RegisterInstance(popupService.Object);
            var appSettings = new Mock<IAppSettings>();
            appSettings.SetupProperty(settings => settings.LicenseConsidered, false);

            // LicenseConsidered is a non-public method declared on UiBootstrapper's base type, so
            // it is looked up there and called with the settings mock.
            bootstrapper.GetType().BaseType!.GetMethod("LicenseConsidered", BindingFlags.Instance | BindingFlags.NonPublic)!
                        .Invoke(bootstrapper, [appSettings.Object]);

            Assert.Equal(agreed, appSettings.Object.LicenseConsidered);
            launch.Verify(appLaunch => appLaunch.Shutdown(), agreed ? Times.Never() : Times.Once());
        }
    }

    [Fact]
    public void TheLicencePopupBindsToItsViewModelAndOkWaitsForTheAgreement()
    {
        var appSettings = new Mock<IAppSettings>();
        appSettings.SetupProperty(settings => settings.LicenseConsidered, false);
        // Only the settings, locale, statistics and plug-in repository are passed; the other
        // services are null.
        var services = new AboutLicenseServiceWrapper(appSettings.Object, null, null, Mock.Of<ILocaleAppComponent>(), null, null, Mock.Of<IStatisticsService>(),
                                                      null, Mock.Of<IPluginRepository>(), null, null, null);
        // The module is created without a navigation manager, and its view model is taken
        // directly.
        var viewModel = new StartupLicenseModule(services, null).StartupLicenseViewModel;
        viewModel.Refresh();
        PopupCloseStates? closed = null;
        // Records the state that the popup closes with.
        viewModel.PopupClosed += (state, _) => closed = state;
        // The XAML is read from the source tree, reached by going four folders up from the shell
        // output.
        var popup = XDocument.Load(Path.Combine(ShellOutput, "../../../../079_CyravexSelectionToolProgramModul/src/AboutLicense/Views/StartupLicensePopup.xaml"));
        // Each attribute whose whole value is a simple {Binding path} gives its path; other
        // attributes give an empty group and are dropped.
        var paths = popup.Descendants().Attributes().Select(attribute => Regex.Match(attribute.Value, @"^\{Binding (\S+)\}$").Groups[1].Value).Where(path => path != "").ToList();

        // Every binding of the view names a property of the view model as the start fills it.
        var properties = paths.ToDictionary(path => path, path => Property(viewModel, path));
        Assert.False(viewModel.OkCommand.CanExecute(null));
        // Exactly one binding ends in .LicenseConsidered; setting that property on its owner does
        // what ticking the bound box does.
        var (owner, agreement) = properties[Assert.Single(paths, path => path.EndsWith(".LicenseConsidered"))];
        agreement.SetValue(owner, true);
        Assert.True(viewModel.OkCommand.CanExecute(null));
        viewModel.OkCommand.Execute(null);

        Assert.Equal(PopupCloseStates.Ok, closed);
        // OK leaves the agreement in the settings set to true.
        Assert.True(appSettings.Object.LicenseConsidered);
        Assert.Contains("OkCommand", paths);
        Assert.Contains("CancelCommand", paths);
    }

    [Fact]
    public void AppConfigSetsTheCloudSaveLimitAsTheConfigurationReadsIt()
    {
        // Opens the config file that lies beside the shell's dll.
        var settings = ConfigurationManager.OpenExeConfiguration(Path.Combine(ShellOutput, "Cyravex.SelectionTool.MainUIModule.dll")).AppSettings.Settings;
        // CallBase lets the interface's own members run, so the size limit is read through the
        // indexer mocked next.
        var configuration = new Mock<IConfiguration> { CallBase = true };
        // Each key is looked up in the app settings; a missing key gives null.
        configuration.Setup(c => c[It.IsAny<string>()]).Returns((string name) => settings[name]?.Value);

        Assert.True(configuration.Object.MalwareScanApiMaxFileSizeInMB > 0);
    }

    [Fact]
    public void TheConverterThatOldIndustryConfigurationsNeedStartsFromTheShellsDataFolder()
    {
        // 077 starts data/Other/BinaryToXml/SolutionGraphBinaryToXml(.exe); here its program is run through dotnet.
        using var converter = Process.Start(new ProcessStartInfo("dotnet", [Path.Combine(ShellOutput, "data", "Other", "BinaryToXml", "SolutionGraphBinaryToXml.dll"), "none", "1"])
        {
            RedirectStandardError = true,
        })!;
        // Standard error is read to its end before the wait, so a full pipe cannot stall the
        // process; the text becomes the assert message.
        var error = converter.StandardError.ReadToEnd();
        converter.WaitForExit();

        Assert.True(converter.ExitCode == 0, error);
    }

    [Fact]
    public void EachPluginFolderHoldsItsPluginAndNothingThatTheShellCarries()
    {
        // IsPluginAssembly is a private static method of PluginAssembliesLoader, and it is called
        // by reflection for each file.
        var isPluginAssembly = typeof(PluginAssembliesLoader).GetMethod("IsPluginAssembly", BindingFlags.NonPublic | BindingFlags.Static)!;
        var folders = Directory.GetDirectories(Path.Combine(ShellOutput, "data", "Components"));

        // The components folder is expected to hold exactly five plug-in folders.
        Assert.Equal(5, folders.Length);
        foreach (var files in folders.Select(Directory.GetFiles))
        {
            // Each folder holds at least one dll that the loader counts as a plug-in.
            Assert.Contains(files, file => file.EndsWith(".dll") && (bool)isPluginAssembly.Invoke(null, [file])!);
            // No file in a plug-in folder shares its name with a file beside the shell.
            Assert.DoesNotContain(files, file => File.Exists(Path.Combine(ShellOutput, Path.GetFileName(file))));
        }
    }

    /// <summary>The property that a binding path names, and the object that holds it, from the view model on.</summary>
    private static (object Owner, PropertyInfo Property) Property(object viewModel, string path)
    {
        var names = path.Split('.');
        // Walks every name except the last through property values, starting at the view model, so
        // for the path a.b.c the owner is the value of viewModel.a.b.
        var owner = names[..^1].Aggregate(viewModel, (current, name) => current.GetType().GetProperty(name)!.GetValue(current)!);
        var property = owner.GetType().GetProperty(names[^1]);
        // A missing property fails with the path as the message.
        Assert.True(property != null, path);
        return (owner, property);
    }

    private static UiBootstrapper ConfiguredBootstrapper(Mock<IAppLaunch> launch, out IUnityContainer container) =>
        ConfiguredBootstrapper(launch, out container, out _);

    /// <summary>The launcher as App hands it on; the bootstrapper's container is configured as Run does first.</summary>
    private static UiBootstrapper ConfiguredBootstrapper(Mock<IAppLaunch> launch, out IUnityContainer container, out UiBootstrapper bootstrapper)
    {
        // AppSettings reads the recent files on the caller's synchronization context.
        SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        // Every settings type maps to AppSettings, so the container serves that one settings class
        // behind each settings interface.
        launch.SetupGet(appLaunch => appLaunch.AppSettingsType).Returns(typeof(AppSettings));
        launch.SetupGet(appLaunch => appLaunch.AppSettingsBaseType).Returns(typeof(AppSettings));
        launch.SetupGet(appLaunch => appLaunch.AppSettingsExtensionType).Returns(typeof(AppSettings));
        launch.SetupGet(appLaunch => appLaunch.CustomAppSettingsType).Returns(typeof(CustomAppSettings));
        launch.SetupGet(appLaunch => appLaunch.CustomUserSettingsType).Returns(typeof(CustomUserSettings));
        launch.SetupGet(appLaunch => appLaunch.UpdateServiceType).Returns(typeof(DummyUpdateService));
        launch.SetupGet(appLaunch => appLaunch.SiemensIndustryConfigurationAppComponentArguments).Returns([]);
        // The mall service, session and catalogue mode are empty strings rather than null.
        launch.SetupGet(appLaunch => appLaunch.MallServiceUrl).Returns(string.Empty);
        launch.SetupGet(appLaunch => appLaunch.MallSessionId).Returns(string.Empty);
        launch.SetupGet(appLaunch => appLaunch.MallCatalogMode).Returns(string.Empty);
        launch.SetupGet(appLaunch => appLaunch.Language).Returns("en");

        bootstrapper = new UiBootstrapper(launch.Object);
        container = new UnityContainer();
        // The logger, container and module catalog must be set before ConfigureContainer runs,
        // which uses them.
        SetProtected(bootstrapper, "Logger", new TextLogger());
        SetProtected(bootstrapper, "Container", container);
        SetProtected(bootstrapper, "ModuleCatalog", new ModuleCatalog());
        Invoke(bootstrapper, "ConfigureContainer");
        return bootstrapper;
    }

    /// <summary>
    /// Prism's UnityBootstrapper declares these properties, so they are looked up on that type
    /// rather than on the bootstrapper's own type.
    /// </summary>
    private static void SetProtected(object bootstrapper, string property, object value) =>
        typeof(UnityBootstrapper).GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)!
                                 .SetValue(bootstrapper, value);

    /// <summary>
    /// Finds a non-public instance method on the bootstrapper's type, including protected ones
    /// inherited from base classes, and calls it with no arguments.
    /// </summary>
    private static void Invoke(object bootstrapper, string method) =>
        bootstrapper.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(bootstrapper, null);
}

/// <summary>A plug-in as the loader hands it on: configured into the host's container, then handing on one module.</summary>
public sealed class ShellTestPlugin : TstPlugin
{
    /// <summary>
    /// A fixed id, so the plug-in has the same identity on every run.
    /// </summary>
    public override Guid Id { get; } = new("26700000-0000-4000-8000-000000000267");

    public bool Configured { get; private set; }

    /// <summary>
    /// Registers nothing.
    /// </summary>
    public override void Configure(IServiceCollection services, IFeatureService featureService)
    {
    }

    /// <summary>
    /// Set once the host calls OnConfigured; the module catalog test checks it after the catalog
    /// and the locator are configured.
    /// </summary>
    public override void OnConfigured(IResolver resolver, IBackendServiceContainer backendServices, IPlatformServiceContainer platformServices) =>
        Configured = true;

    /// <summary>
    /// Hands the loader one module, which the catalog adds last.
    /// </summary>
    public override IEnumerable<PluginModule> GetProgramModules()
    {
        yield return new ShellTestModule();
    }
}

/// <summary>
/// A module with a title and nothing to do on a change or on hide.
/// </summary>
public sealed class ShellTestModule : PluginModule
{
    public override string GetTitle(CultureInfo culture) => "Shell test";

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
    }
}

/// <summary>A fact that needs the WPF runtime (PresentationFramework); skipped where it can't load.</summary>
internal sealed class WpfRuntimeFactAttribute : FactAttribute
{
    public WpfRuntimeFactAttribute()
    {
        // Type.GetType with an assembly-qualified name gives null when PresentationFramework
        // cannot be loaded, so the fact is skipped rather than failing.
        if (Type.GetType("System.Windows.Controls.ContentControl, PresentationFramework") == null)
        {
            Skip = "needs the WPF runtime (PresentationFramework)";
        }
    }
}
