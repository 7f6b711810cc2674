/*
 * Wires desktop host services into a plugin's IoC container and builds the service containers
 * handed to the plugin. DesktopIocBridge reads host services through the IResolver it is given at
 * construction. Configure registers plugin-side implementations, sets the two static project-tree
 * commands and registers a navigation service built from host state machines.
 * CreateServiceContainer joins a platform container and a backend container, each over its own
 * DesktopPluginResolver that wraps the same host resolver. DesktopPlatformServiceContainer
 * resolves navigation and popup services on each read and caches only the message viewer.
 */
using System.Windows.Input;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Plugin.Context;
using Cyravex.Plugin.Wpf.Services;
using Cyravex.Text;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping.Desktop;

/// <summary>
/// Desktop implementation of IIocBridge; it holds the host resolver and one graph accessor factory
/// for its whole lifetime.
/// </summary>
public class DesktopIocBridge : IIocBridge
{
    private readonly GraphAccessorFactory _graphAccessorFactory;
    private readonly IResolver _resolver;

    public DesktopIocBridge(IResolver resolver)
    {
        _resolver = resolver;
        // Created once per bridge, so the instance registered as IGraphAccessorFactory is the same
        // object for every lookup from that container.
        _graphAccessorFactory = new GraphAccessorFactory();
    }

    public void Configure(IIoCContainer container)
    {
        // The transaction accessor is a single instance made here, while
        // PrismGraphAccessorServices is registered under both its general and its Prism-specific
        // interface so that either lookup finds it.
        container.RegisterInstance<IGraphTransactionAccessor>(new PluginGraphTransactionAccessor());
        container.RegisterGlobal<IGraphAccessorServices, PrismGraphAccessorServices>();
        container.RegisterGlobal<IPrismGraphAccessorServices, PrismGraphAccessorServices>();

        // The text provider and popup region manager are built at once from host services, so the
        // host must already supply IPluginRepository and IPopupService when Configure runs.
        container.RegisterInstance<IPluginTextProvider>(new PluginTextProvider(_resolver.Resolve<IPluginRepository>()));
        container.RegisterInstance<IPopupRegionManager>(new PopupRegionManager(_resolver.Resolve<IPopupService>()));
        // Catalog data and culture use per-user registration; the icon viewer and context provider
        // use global registration.
        container.RegisterPerUser<ICatalogDataProvider, PluginCatalogDataProvider>();
        container.RegisterGlobal<IRuleIconViewer, PluginRuleIconViewer>();
        container.RegisterPerUser<ICultureProvider, CurrentCulture>();
        container.RegisterGlobal<IContextProvider, ContextProvider>();
        container.RegisterInstance<IGraphAccessorFactory>(_graphAccessorFactory);

        // PredefinedCommands
        ProjectTreeCommands.AddNewDevice =
            new PredefinedCommandWrapper(new AddNewDeviceCommand(Wrap(new ShowNewDeviceCommand(), _resolver.Resolve<IKeyboardService>())), _resolver.Resolve<ITextAppComponent>());
        // Like the device command above, this writes a static property of ProjectTreeCommands, so
        // it affects the whole process and a later Configure call overwrites it. The base command
        // is wrapped with the keyboard service into an ICommand, then in a domain command, then in
        // PredefinedCommandWrapper with the text component.
        ProjectTreeCommands.AddNewGroup =
            new PredefinedCommandWrapper(new AddNewGroupCommand(Wrap(new CreateProjectCommand(), _resolver.Resolve<IKeyboardService>())), _resolver.Resolve<ITextAppComponent>());

        // Built from services resolved from the host resolver rather than from the container being
        // configured, then registered as an instance.
        INavigationService navigationService = CreateNavigationService();
        container.RegisterInstance(navigationService);
    }

    /// <summary>
    /// Resolves six host services and returns a new PluginNavigationService on every call;
    /// Configure calls it once and registers the result.
    /// </summary>
    public INavigationService CreateNavigationService()
    {
        var stateMachine = _resolver.Resolve<IStateMachineClientApplication>();
        var businessStateMachine = _resolver.Resolve<IStateMachineClientBusiness>();
        var solutionGraph = _resolver.Resolve<ISolutionGraph>();
        var messenger = _resolver.Resolve<IMessenger>();
        var productApplicationService = _resolver.Resolve<IProductApplicationService>();
        var regionService = _resolver.Resolve<IRegionService>();

        return new PluginNavigationService(stateMachine, businessStateMachine, messenger, solutionGraph, productApplicationService, regionService);
    }

    /// <summary>
    /// The platform and backend containers share only the host resolver, and each gets its own
    /// wrapper around it.
    /// </summary>
    public IServiceContainer CreateServiceContainer(
        ITransactionNotificationService notificationService,
        IDialogService dialogService,
        TstPlugin pluginInstance)
    {
        IPlatformServiceContainer platform = CreatePlatformServiceContainer(pluginInstance);
        IBackendServiceContainer backend = CreateBackendServiceContainer(notificationService, dialogService, pluginInstance);

        return new ServiceContainer(platform, backend);
    }

    public IBackendServiceContainer CreateBackendServiceContainer(
        ITransactionNotificationService notificationService,
        IDialogService dialogService,
        TstPlugin pluginInstance)
    {
        // The backend gets a fresh wrapper over the host resolver along with the plugin instance
        // and the notification and dialog services passed in.
        var resolver = new DesktopPluginResolver(_resolver);
        return new BackendServiceContainer(pluginInstance, resolver, notificationService, dialogService);
    }

    public IPlatformServiceContainer CreatePlatformServiceContainer(TstPlugin pluginInstance)
    {
        // The popup service is tied to the plugin's Id, and all its dependencies are resolved from
        // the host when the platform container is built, not later.
        var popupService = new PluginPopupService(pluginInstance.Id,
                                                  _resolver.Resolve<IPopupService>(),
                                                  _resolver.Resolve<IPluginRepository>(),
                                                  _resolver.Resolve<ILocaleAppComponent>(),
                                                  _resolver.Resolve<IInfoWaitingPopUpService>(),
                                                  _resolver.Resolve<IStructuredContextService>(),
                                                  _resolver.Resolve<IDialogService>(),
                                                  _resolver.Resolve<IProductService>(),
                                                  _resolver.Resolve<ITextAppComponent>(),
                                                  _resolver.Resolve<IAppSettings>(),
                                                  _resolver.Resolve<ITextProvider<string>>(),
                                                  _resolver.Resolve<ICommercialService>(),
                                                  _resolver.Resolve<ITechnicalCompareService>(),
                                                  _resolver.Resolve<IMessenger>(),
                                                  _resolver.Resolve<ISolutionGraph>(),
                                                  _resolver.Resolve<IStateMachineClientBusiness>(),
                                                  _resolver.Resolve<IGroupService>(),
                                                  _resolver.Resolve<ICatalogInfosService>(),
                                                  _resolver.Resolve<IAccessoryTypeService>(),
                                                  _resolver.Resolve<IStatisticsService>(),
                                                  _resolver.Resolve<IControlServices>(),
                                                  _resolver.Resolve<IAppDataPathHelper>(),
                                                  _resolver.Resolve<global::Cyravex.Talnedor.Base.UserSelection.Engine.Core.IUserSelectionService>(),
                                                  _resolver.Resolve<IChangeTrackingService>(),
                                                  _resolver.Resolve<IInfoWaitingPopUpService>(),
                                                  _resolver.Resolve<IDeviceFactoryService>()
                                                 );

        var resolver = new DesktopPluginResolver(_resolver);
        // Registering it on the wrapper is what lets DesktopPlatformServiceContainer.PopupService
        // resolve it later.
        resolver.RegisterInstance<IPluginPopupService>(popupService);
        return new DesktopPlatformServiceContainer(resolver);
    }

    /// <summary>
    /// Adapts a BaseCommand to ICommand through UiCommandWrapper, pairing it with the keyboard
    /// service.
    /// </summary>
    private static ICommand Wrap(BaseCommand command, IKeyboardService keyboardService)
    {
        return new UiCommandWrapper(command, keyboardService);
    }
}

/// <summary>
/// Platform container given to the plugin; it keeps the resolver and defers each lookup until a
/// property is read.
/// </summary>
internal class DesktopPlatformServiceContainer : IPlatformServiceContainer
{
    private IMessageViewer? _messageViewer;

    public DesktopPlatformServiceContainer(IResolver resolver)
    {
        Resolver = resolver;
    }

    public IMessageViewer MessageViewer
    {
        get
        {
            // Created on first read and cached, so every later read returns the same viewer.
            return _messageViewer ??= new PluginMessageViewer(Resolver.Resolve<IPopupService>());
        }
    }

    public INavigationService NavigationService
    {
        get
        {
            // Resolved on each read and not cached, so it returns whatever the resolver supplies
            // at that moment.
            return Resolver.Resolve<INavigationService>();
        }
    }

    public IPluginPopupService PopupService
    {
        get
        {
            return Resolver.Resolve<IPluginPopupService>();
        }
    }

    private IResolver Resolver { get; }
}
