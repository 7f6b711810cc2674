/*
 * Boots the WPF desktop selection tool on Prism's UnityBootstrapper, which calls the overrides in
 * a fixed order: ConfigureModuleCatalog, ConfigureContainer, ConfigureServiceLocator, CreateShell,
 * then InitializeModules. ConfigureContainer registers the application's services in Unity, mostly
 * as container-lifetime singletons, with several interfaces mapped onto one concrete registration.
 * ConfigureServiceLocator loads the plug-in assemblies and adds their data providers to two source
 * objects that were registered as instances earlier, so services already holding those objects see
 * the plug-in content. CreateShell runs the update check, launches the shell through the host's
 * IAppLaunch and enforces the licence prompt, and InitializeModules wires the rules and starts
 * auto-save.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Xml.Linq;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Abstractions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.PseudoArticle.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Builder;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProcessControlSystemCDT.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.DalrirexClassroomTraining.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SparesOnWeb.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.WinCCOA.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software;
using Cyravex.Base.Prism.SelectionTool.Export;
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories;
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper;
using Cyravex.Base.Prism.SelectionTool.Filters.ConfigurationWizardAssistant;
using Cyravex.Base.Prism.SelectionTool.LoadSave;
using Cyravex.Base.Prism.SelectionTool.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ArticlePrices;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping.Desktop;
using Cyravex.Base.Prism.SelectionTool.Plugin.IoC;
using Cyravex.Base.Prism.SelectionTool.Plugin.OtherDeviceConfigurator;
using Cyravex.Base.Prism.SelectionTool.Plugin.PluginWrappers;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Prism.SelectionTool.Plugin.Storage;
using Cyravex.Base.Prism.SelectionTool.Plugin.Tasks;
using Cyravex.Base.Prism.SelectionTool.Popups.Presenter;
using Cyravex.Base.Prism.SelectionTool.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.Services.Converter;
using Cyravex.Base.Rules;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.ChangeTracking;
using Cyravex.Base.SelectionTool.EventTracking;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Services.Sustainability;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Web;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Services;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Base.Windows.Settings;
using Cyravex.Business.App;
using Cyravex.Business.Configuration;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.SelectionTool.CatalogFilters;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Catalog;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.Business.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.IO;
using Cyravex.IO.Excel;
using Cyravex.IO.Zip;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Reflection;
using Cyravex.Rule;
using Cyravex.Runtime.Serialization;
using Cyravex.Security.Cryptography;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.SelectionTool.Business.Filters.ArticleImage;
using Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;
using Cyravex.SelectionTool.Business.Filters.Helper;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;
using Cyravex.SelectionTool.Platform;
using Cyravex.SelectionTool.Platform.AutomationMl;
using Cyravex.SelectionTool.Platform.CloudNotification;
using Cyravex.SelectionTool.Platform.Configuration;
using Cyravex.SelectionTool.Platform.Data.CsvResourceService;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.Provider;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlService;
using Cyravex.SelectionTool.Platform.Factories;
using Cyravex.SelectionTool.Platform.FeatureFlags.Conditions;
using Cyravex.SelectionTool.Platform.FeatureFlags.Services;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.SelectionTool.Platform.HwConfig.Export;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Cyravex.SelectionTool.Platform.OptionHandling;
using Cyravex.SelectionTool.Platform.Os;
using Cyravex.SelectionTool.Platform.Persistent;
using Cyravex.SelectionTool.Platform.Product;
using Cyravex.SelectionTool.Platform.Product.Provider;
using Cyravex.SelectionTool.Platform.Services;
using Cyravex.SelectionTool.Platform.Services.FeatureServiceJson;
using Cyravex.SelectionTool.Platform.Services.Mail;
using Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;
using Cyravex.SelectionTool.Platform.Siemens.Mall;
using Cyravex.SelectionTool.Platform.Siemens.Mall.CustomerSupport;
using Cyravex.SelectionTool.Platform.Siemens.ServerProjects;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.SelectionTool.Platform.Text;
using Cyravex.SelectionTool.Platform.TstEcadExport.Core;
using Cyravex.SelectionTool.ProductSystem.XML;
using Cyravex.SelectionTool.Program.App;
using Cyravex.SelectionTool.Program.Modules.AboutLicense;
using Cyravex.SelectionTool.Program.Modules.AboutLicense.Views;
using Cyravex.SelectionTool.Program.Modules.ProjectRestorer.ViewModels;
using Cyravex.SelectionTool.Program.Modules.ProjectRestorer.Views;
using Cyravex.SelectionTool.Program.Modules.SolutionLoadSave;
using Cyravex.SelectionTool.Program.Navigation;
using Cyravex.SelectionTool.Program.Navigation.Persistence;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.SelectionTool.Program.Solution;
using Cyravex.SelectionTool.Program.Solution.RulePrototype.CatalogFilters;
using Cyravex.SelectionTool.Program.Solution.RulePrototype.Results;
using Cyravex.SelectionTool.Program.Solution.RulePrototype.Service;
using Cyravex.SelectionTool.Program.State.App;
using Cyravex.SelectionTool.Program.State.Business;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Catalog;
using Cyravex.Talnedor.Product.IpcConfigurator.Services;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.OtherDeviceConfigurator.Plugins;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant;
using Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Calculators;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Calculators;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Calculators;
using Cyravex.Talnedor.Product.Dalrilin.Helper;
using Cyravex.Talnedor.Product.Dalrilin.MainCircuit;
using Cyravex.Talnedor.Product.SoftwarePackageConfigurator.Services;
using Cyravex.Windows;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Extensions.ComponentOne.Excel;
using Cyravex.Windows.Extensions.ComponentOne.Zip;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.UnityExtensions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Siemens.PriceApi.Client.Services;
// Names that two imported namespaces declare: the registrations below mean the plug-in contract's price and name
// services and device factory, and the graph that SolutionGraph derives from.
using IPriceService = Cyravex.Plugin.IPriceService;
using INameService = Cyravex.Plugin.INameService;
using IDeviceFactory = Cyravex.Plugin.IDeviceFactory;
using DeviceFactory = Cyravex.Base.Prism.SelectionTool.Plugin.DeviceFactory;
using IGraph = Cyravex.Graph.IGraph;

namespace Cyravex.SelectionTool.MainUIModule
{
    /// <summary>
    /// Derived hosts supply ConfigureUiServices, and this class does the rest. Several fields are
    /// set in one override and read in a later one (_pluginRepository in ConfigureServiceLocator
    /// then CreateShell, _popupService in CreateShell then InitializeModules), so the class relies
    /// on the base Run order and its overrides must not be called on their own.
    /// </summary>
    public abstract class BootstrapperBase : UnityBootstrapper
    {
        public const string OnlineParameter = "-online";

        public const string SiemensIndustryConfigurationParameter = "-siemensindustryconfiguration";

        public const string ConfigDirectory = "cfg";

        /// <summary>
        /// Host abstraction passed in by the derived class. It supplies the settings and
        /// update-service types registered in ConfigureContainer, the launch data (start project,
        /// commercial endpoints, startup arguments, edition name), the shell itself, message boxes,
        /// the update permission prompt and the final shutdown.
        /// </summary>
        private readonly IAppLaunch _appLaunch;

        /// <summary>
        /// Null until CreateShell resolves it. CheckAutoSaveFile passes it to the restorer view
        /// model, which works only because Prism runs InitializeModules after CreateShell.
        /// LicenseConsidered resolves it again before showing the licence popup.
        /// </summary>
        private IPopupService _popupService;

        /// <summary>
        /// Text keys, not message text: StartUpdate looks both keys up through
        /// ITextProvider&lt;string&gt; only when the update service asks for confirmation, so the
        /// texts come from whatever language is active at that moment.
        /// </summary>
        private const string ConfirmUpdateMessageBoxText = "Settings.Updates.ConfirmUpdateMessageBoxText";

        private const string ConfirmUpdateMessageBoxTitle = "Settings.Updates.ConfirmUpdateMessageBoxTitle";

        /// <summary>
        /// Registered as the IDataSourceExtension instance in ConfigureContainer while still empty.
        /// ConfigureServiceLocator later adds the plug-in bootstrapper's data sources to this same
        /// object, so every consumer resolved from the container works with the filled-in sources.
        /// </summary>
        private DataSourceExtension _dataSourceExtension;

        /// <summary>
        /// Created in ConfigureServiceLocator and registered there as IPluginRepository.
        /// CreateShell reads its Exceptions to log plug-in load problems, so CreateShell depends on
        /// ConfigureServiceLocator having run first, as Prism's order guarantees.
        /// </summary>
        private PluginRepository _pluginRepository;

        /// <summary>
        /// Same pattern as _dataSourceExtension: registered empty as IProductServiceDataSource,
        /// then given the article, article-container and network-graphics providers once the
        /// plug-ins are configured.
        /// </summary>
        private PluginProductServiceDataSource _pluginProductServiceDataSource;

        /// <summary>
        /// Called from ConfigureContainer right after the Prism base registrations and before any
        /// of this class's own. IDialogService, IPopupService and IKeyboardService are resolved in
        /// this class but never registered here, so they must be resolvable by the time
        /// ConfigureContainer resolves the dialog and popup services.
        /// </summary>
        protected abstract void ConfigureUiServices();

        /// <summary>
        /// Raised near the end of CreateShell, after the shell is launched and the eager singletons
        /// are built, but before the editions service starts, before the licence prompt and before
        /// the connection check.
        /// </summary>
        public event Action CreateShellFinshed;

        /// <summary>
        /// Reports coarse start-up progress text. Because Prism runs ConfigureModuleCatalog before
        /// ConfigureContainer, subscribers receive "Modules loaded..." first and "Service
        /// loaded..." second.
        /// </summary>
        public event Action<string> CurrentStartStepChanged;

        /// <summary>
        /// Only stores the host; no container exists yet, because Prism creates it inside Run
        /// before calling ConfigureContainer.
        /// </summary>
        public BootstrapperBase(IAppLaunch appLaunch)
        {
            _appLaunch = appLaunch;
        }

        /// <summary>
        /// Adds one module by its simple type name and assembly-qualified name, and Prism loads the
        /// type from that name when modules initialize. A null type is skipped. Two module types
        /// with the same simple name in different namespaces would produce the same module name,
        /// which Prism's catalog rejects as a duplicate when it validates.
        /// </summary>
        private void AddAppModule(Type type)
        {
            if (null == type)
            {
                return;
            }
            ModuleCatalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName));
        }

        /// <summary>
        /// Closes the application-termination service first, then asks the host to shut down. The
        /// licence check calls it when the licence is not accepted, and the update progress handler
        /// calls it when the update reaches ProceedUpdate. Derived classes may override it.
        /// </summary>
        public virtual void ApplicationShutDown()
        {
            Container.Resolve<IApplicationTerminationService>().Close();
            _appLaunch.Shutdown();
        }

        /// <summary>
        /// Runs at the end of InitializeModules, after the auto-save service has started. With no
        /// stored auto-save documents it returns at once. Otherwise it shows the project restorer
        /// as a modal dialog and blocks start-up until the user closes it; the view model needs
        /// _popupService, which CreateShell has set by then.
        /// </summary>
        private void CheckAutoSaveFile()
        {
            var autoSaveService = Container.Resolve<IAutoSaveService>();
            if (!autoSaveService.GetAutoSaveDocuments().Any())
            {
                return;
            }
            var dialogService = Container.Resolve<IDialogService>();
            var viewModel = new ProjectRestorerDialogViewModel(dialogService, autoSaveService, _popupService);
            dialogService.ShowModalDialog<ProjectRestorerDialogView>(null, viewModel);
        }

        /// <summary>
        /// Only warns. When the connection service reports no internet, the host shows a localized
        /// warning and start-up carries on. The texts are fetched through the global
        /// ServiceLocator, which points at this container once ConfigureServiceLocator has run.
        /// </summary>
        private void CheckInternetConnection(IConnectionService connectionService)
        {
            if (connectionService.CheckInternetConnection())
            {
                return;
            }
            var textService = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            var message = textService.GetText("AppComponent.CommercialServiceConnection.Text");
            var title = textService.GetText("AppComponent.CommercialServiceConnection.Title");
            _appLaunch.ShowWarningMessageBox(message, title);
        }

        /// <summary>
        /// Second override in Prism's order. The order inside matters wherever something is
        /// resolved at once: IEventAggregator after base.ConfigureContainer, and the dialog and
        /// popup services after ConfigureUiServices. With ContainerControlledLifetimeManager a
        /// registration yields one instance per container; without a lifetime manager a new
        /// instance is built on each resolve, except where an interface maps onto a concrete type
        /// registered as a singleton just before.
        /// </summary>
        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();
            ConfigureUiServices();
            // Resolved now so it can be handed to MessengerService as a fixed constructor value
            // below. By this point base.ConfigureContainer has registered Prism's event
            // aggregator.
            var eventAggregator = Container.Resolve<IEventAggregator>();
            // The application's own service-locator abstraction. ConfigureServiceLocator gives the
            // static Cyravex ServiceLocator a delegate that resolves this singleton.
            Container.RegisterType<Cyravex.ServiceLocation.IServiceLocator, ServiceLocatorService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IAppAssemblyService, AppAssemblyService>(new ContainerControlledLifetimeManager());
            // IConfiguration and IAppDataPathHelper have no lifetime manager, so each resolve
            // builds a new TstConfiguration or AppDataPathHelper. InitializeModules gets its own
            // fresh configuration this way.
            Container.RegisterType<IConfiguration, TstConfiguration>();
            Container.RegisterType<IAppDataPathHelper, AppDataPathHelper>();
            // The concrete settings types come from the host at runtime, so each host decides the
            // settings classes. Each type is held as one instance per container, and CreateShell
            // writes the edition name and start parameters into the IAppSettings instance.
            Container.RegisterType(typeof(IAppSettings), _appLaunch.AppSettingsType, new ContainerControlledLifetimeManager());
            Container.RegisterType(typeof(IAppSettingsBase), _appLaunch.AppSettingsBaseType, new ContainerControlledLifetimeManager());
            Container.RegisterType(typeof(IAppSettingsExtension), _appLaunch.AppSettingsExtensionType, new ContainerControlledLifetimeManager());
            Container.RegisterType(typeof(ICustomAppSettings), _appLaunch.CustomAppSettingsType, new ContainerControlledLifetimeManager());
            Container.RegisterType(typeof(ICustomUserSettings), _appLaunch.CustomUserSettingsType, new ContainerControlledLifetimeManager());
            Container.RegisterType<ITiaFileSerializerFactory, TiaFileSerializerFactory>(new ContainerControlledLifetimeManager());
            // TimeProvider.System is the shared .NET system clock. It is registered under
            // TimeProvider, so consumers can take the time source as a constructor dependency.
            Container.RegisterInstance(TimeProvider.System);
            // Registers IEnvironmentVersionService and logs the startup arguments.
            ConfigureLogger();
            
            Container.RegisterType<IRulesEngine, RulesEngine>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IRulesManager, RulesManager>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IViolationReceiver, RuleConstraintViolationAppComponent>(new ContainerControlledLifetimeManager());

            // Both source objects are built here rather than by Unity, so that the fields keep
            // references that ConfigureServiceLocator can add plug-in providers to.
            _dataSourceExtension = new DataSourceExtension();
            Container.RegisterInstance<IDataSourceExtension>(_dataSourceExtension);
            _pluginProductServiceDataSource = new PluginProductServiceDataSource();
            Container.RegisterInstance<IProductServiceDataSource>(_pluginProductServiceDataSource);

            Container.RegisterType<IExtensibleGroupRepository, ExtensibleGroupRepository>(new ContainerControlledLifetimeManager());

            // A type that backs several interfaces is registered once and the interfaces map to it (as AppComponent
            // below): Unity 5 gives each interface registered with its own lifetime manager its own instance.
            Container.RegisterType<PluginPersistentStorageContainer>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPluginStructuredContextContainer, PluginPersistentStorageContainer>();
            Container.RegisterType<IPersistentStorageContainer, PluginPersistentStorageContainer>();

            Container.RegisterType<IStatusProcessor, TimedStatusProcessor>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IStatusExtractor, StatusExtractor>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IStatusCalculationService, StatusCalculationService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionNotificationService, TransactionNotificationService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IPendingOperationsService, PendingOperationsService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<PrintManager>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPrintManager, PrintManager>();
            Container.RegisterType<IPluginReporting, PrintManager>();
            
            // MessengerService receives the event aggregator resolved above as a fixed constructor
            // value, instead of Unity choosing a constructor and resolving its arguments.
            Container.RegisterType<IMessenger, MessengerService>(new ContainerControlledLifetimeManager(),
                new InjectionConstructor(eventAggregator));
            Container.RegisterType<IChangeTrackingService, ChangeTrackingService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ILocaleAppComponent, LocaleAppComponent>(new ContainerControlledLifetimeManager());

            // The application mode is fixed to the WPF desktop host for this bootstrapper.
            Container.RegisterType<IApplicationMode, ApplicationMode>(new ContainerControlledLifetimeManager(),
                new InjectionConstructor(AppMode.Wpf));

            Container.RegisterType<ITextAppComponent, TextAppComponent>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUrlService, UrlService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEnvironmentService, EnvironmentService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<CookieService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICookieService, CookieService>();
            Container.RegisterType<ICommercialCookieService, CookieService>();

            // IHttpClientFactory is the System.Net.Http abstraction, bound here to the desktop
            // implementation and held once per container.
            Container.RegisterType<IHttpClientFactory, DesktopHttpClientFactory>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IBasicAuthProvider, BasicAuthProvider>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUpdaterAuthProvider, UpdaterAuthProvider>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IHttpService, HttpService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IWebResponseDeserializer, WebResponseDeserializer>(new ContainerControlledLifetimeManager());
            // RegisterContainerLifetime is shorthand for the same singleton registration that the
            // neighbouring lines write out in full.
            RegisterContainerLifetime<IDriveTrainService, DriveTrainService>();
            RegisterContainerLifetime<IDriveTrainTstCloudCommunicationService, DriveTrainTstCloudCommunicationService>();

            Container.RegisterType<IConnectionService, ConnectionService>(new ContainerControlledLifetimeManager());

            // Chooses the CommercialMallService constructor. When IsRunningInCa01 is true it gets
            // the single Ca01StartupData object; otherwise it gets four values: the mall service
            // URL, the session id, the catalog mode and the language. The values are read from the
            // host now, at registration, and passed as fixed arguments.
            var customerSupportServiceConstructor = _appLaunch.IsRunningInCa01
                ? new InjectionConstructor(_appLaunch.Ca01StartupData)
                : new InjectionConstructor(_appLaunch.MallServiceUrl, _appLaunch.MallSessionId, _appLaunch.MallCatalogMode, _appLaunch.Language);
            Container.RegisterType<ISimplePriceService, TstSimplePricingService>(new ContainerControlledLifetimeManager());
            // The constructor chosen above must match a public constructor of
            // CommercialMallService, or resolving ICommercialService fails. CreateShell resolves
            // it to hand to the shell.
            Container.RegisterType<ICommercialService, CommercialMallService>(new ContainerControlledLifetimeManager(), customerSupportServiceConstructor);

            Container.RegisterType<ICustomerSupportService, CustomerSupportService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICustomerSupportSerializationService, CustomerSupportSerializationService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IPriceService, PluginPriceService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPriceRequestQueue, BatchingPriceRequestQueue>(new ContainerControlledLifetimeManager());

            RegisterContainerLifetime<IMallUserService, DesktopMallUserService>();

            // The updater implementation type also comes from the host. StartUpdate resolves it as
            // IUpdateService.
            Container.RegisterType(typeof(IUpdateService), _appLaunch.UpdateServiceType, new ContainerControlledLifetimeManager());
            Container.RegisterType<ITstServiceWrapper, TstServiceWrapper>(new ContainerControlledLifetimeManager());
            // One FeatureService instance serves IFeatureService, IStaticFeatureService and
            // IFeatureCache. ConfigureServiceLocator stores that instance in FeatureFlags.Service.
            Container.RegisterType<FeatureService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IFeatureService, FeatureService>();
            Container.RegisterType<IStaticFeatureService, FeatureService>();
            Container.RegisterType<IFeatureCache, FeatureService>();
            Container.RegisterType<FeaturesModesFromJson>(new ContainerControlledLifetimeManager());
            // The feature conditions come from features.json (the cloud variant is not in the tree).
            Container.RegisterType<IFeatureConditionsStorage, FeaturesModesFromJson>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IInsertStrategy, SolutionGraphInsertStrategy>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IClipboardWrapper, ClipboardWrapper>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IClipboard, ClipboardService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ISubscribtionProvider<FileTechMessage>, FileOperationSubscriptionService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IArticleImageService, ArticleImageService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IGraphicPresenterService, GraphicPresenterService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUndoRedoService, UndoRedoService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUndoRedoTextAppComponent, UndoRedoTextAppComponent>(new ContainerControlledLifetimeManager());
            Container.RegisterType<INavigationManager, NavigationManager>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProjectNavigationStructuredContextContainer, ProjectNavigationPersistence>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProjectNavigationPersistence, ProjectNavigationPersistence>(new ContainerControlledLifetimeManager());
            // XmlDatabaseService is a single instance behind both IProductDatabaseService and
            // IApplicationDatabaseService. In the same way, XmlService serves IXmlService and
            // IPropertyGridItemSerializer, and XmlProductService serves IProductService and
            // IBaseProductService.
            Container.RegisterType<XmlDatabaseService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProductDatabaseService, XmlDatabaseService>();
            Container.RegisterType<ICatalogService, CatalogService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IApplicationDatabaseService, XmlDatabaseService>();
            Container.RegisterType<IGroupService, XmlGroupService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<XmlService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IXmlService, XmlService>();
            Container.RegisterType<IIpcSoftwarePackageService, IpcSoftwarePackageService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPropertyGridItemSerializer, XmlService>();
            Container.RegisterType<IDeviceMigrationService, MigrationXmlService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IStandardTo25MmMigrationService, StandardTo25MmMigrationXmlService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<XmlProductService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProductService, XmlProductService>();
            // No lifetime manager, so each resolve creates a new ProductProviderFactory.
            Container.RegisterType<IProductProviderFactory, ProductProviderFactory>();
            RegisterContainerLifetime<IFailsafeService, FailsafeService>();
            Container.RegisterType<IBaseProductService, XmlProductService>();
            Container.RegisterType<IProductApplicationService, DesktopProductApplicationService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProductSpecificService, ProductSpecificService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<INonPersistentProductService, NonPersistentProductService>(new ContainerControlledLifetimeManager());
            RegisterContainerLifetime<IDeliveryXmlSerializer, DeliveryXmlSerializer>();
            Container.RegisterType<IIpcService, IpcService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProductDefinitionGraphService, ProductDefinitionGraphService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMlfbFormatterProvider, MlfbFormatterProvider>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMlfbFormatterService, ProductMlfbFormatterService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMlfbSearchService, MlfbSearchService>(new ContainerControlledLifetimeManager());
            // Registers ISolutionGraph as a singleton, together with a Func and an IFactory for
            // it. Consumers that take the Func obtain the graph only when they call it. The one
            // SolutionGraph also serves IGraph.
            Container.RegisterType<SolutionGraph>(new ContainerControlledLifetimeManager());
            RegisterFactoryWithServiceContainerLifetime<ISolutionGraph, SolutionGraph>();
            Container.RegisterType<IGraph, SolutionGraph>();
            Container.RegisterType<IRulesPopupPresenter, RulesPopupViewModel>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IXmlSmartFilterService, XmlSmartFilterService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ITextProvider<string>, TextAppComponent>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ILocaleTextService, LocaleTextService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IRuleViolationsInformationService, RuleViolationsInformationService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICsvService, CsvService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IHwConfig, HwConfigDesktop>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IHwConfigParseService, HwConfigParseService>(new ContainerControlledLifetimeManager());
            // The one SolutionGraphAppComponent also answers IHwConfigService. CreateShell
            // resolves it eagerly through ISolutionGraphAppComponent.
            Container.RegisterType<SolutionGraphAppComponent>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ISolutionGraphAppComponent, SolutionGraphAppComponent>();
            Container.RegisterType<IHwConfigService, SolutionGraphAppComponent>();
            Container.RegisterType<IIndustryConfigurationService, IndustryConfigurationService>(new ContainerControlledLifetimeManager());

            // cache the IDialogService & IPopupService instances to prevent side effects caused by the UnityBootstrapper
            var dialogService = Container.Resolve<IDialogService>();
            var popupService = Container.Resolve<IPopupService>();

            // The launch arguments are copied into an array at registration. That array and the
            // cached dialog service become the fixed constructor values, so the component sees the
            // arguments as they were at start-up.
            Container.RegisterType<ISiemensIndustryConfigurationAppComponent, SiemensIndustryConfigurationAppComponent>(new ContainerControlledLifetimeManager(),
                new InjectionConstructor(
                    new ResolvedArrayParameter<string>(_appLaunch.SiemensIndustryConfigurationAppComponentArguments.ToArray()),
                    dialogService));
            Container.RegisterType<IExternalConfiguratorService, DesktopExternalConfiguratorService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ITstEcadExportService, TstEcadExportService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IQuadatoExportConnectionService, QuadatoExportConnectionService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ITstEcadExportCloudCommunicationService, TstEcadExportCloudCommunicationService>(new ContainerControlledLifetimeManager());

            // Named registrations let many ICatalogCommand implementations coexist. Unity's
            // ResolveAll returns every named registration, while an unnamed
            // Resolve<ICatalogCommand> finds none of them. Each name string is also the key for
            // resolving one command on its own.
            Container.RegisterType<ICatalogCommand, WinCCOAV317Command>("WinCCOAV317Command", new ContainerControlledLifetimeManager());
            Container.RegisterType<ICatalogCommand, STEP7V18Command>("STEP7V18Command", new ContainerControlledLifetimeManager());
            Container.RegisterType<ICatalogCommand, STEP7V18ComboCommand>("STEP7V18ComboCommand", new ContainerControlledLifetimeManager());
            Container.RegisterType<ICatalogCommand, WinCCV18Command>("WinCCV18Command", new ContainerControlledLifetimeManager());
            Container.RegisterType<ICatalogCommand, DalrirexClassroomTrainingCommand>("DalrirexClassroomTrainingCommand", new ContainerControlledLifetimeManager());
            Container.RegisterType<ICatalogCommand, SparesOnWebCommand>("SparesOnWebCommand", new ContainerControlledLifetimeManager());
            Container.RegisterType<ICatalogCommand, SmartFilterCommand>("SmartFilterCommand", new ContainerControlledLifetimeManager());
            Container.RegisterType<ICatalogCommand, CdtCommand>("CdtCommand", new ContainerControlledLifetimeManager());

            // AppComponent backs four interfaces. Every registration passes the cached dialog and
            // popup services, and the start-project branch adds the project path as a third
            // argument. The instance is registered once and the interfaces map to it: Unity 5 would
            // give each interface registered with its own lifetime manager its own instance.
            if (!_appLaunch.HasStartProject)
            {
                Container.RegisterType<AppComponent>(new ContainerControlledLifetimeManager(),
                    new InjectionConstructor(dialogService, popupService));
            }
            else
            {
                Container.RegisterType<AppComponent>(new ContainerControlledLifetimeManager(),
                    new InjectionConstructor(dialogService, popupService, _appLaunch.StartProjectPath));
            }

            Container.RegisterType<IAppComponent, AppComponent>();
            Container.RegisterType<ICommandContext, AppComponent>();
            Container.RegisterType<IStructuredContextService, AppComponent>();
            Container.RegisterType<ISubscriberSerializer<string, XElement>, AppComponent>();

            // No lifetime manager, so each consumer gets its own RuleViolationTrackingService.
            Container.RegisterType<IRuleViolationTrackingService, RuleViolationTrackingService>();
            Container.RegisterType<IImportExportCommandContext, ImportExportAppComponent>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IImportDevicesService, ImportDeviceService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMotionControlAccessorProvider, MotionControlAccessorProvider>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMotionControlService, MotionControlService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IKinPlusFilter, KinPlusFilter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMotionInterpreterFilter, MotionInterpreterFilter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMemoryCardFilter, MemoryCardFilter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IAccessoryFilterFactory, Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Factory>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IAccessoryTypeService, AccessoryTypeService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IApplicationTerminationService, ApplicationTerminationService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IStateMachineClientApplication, StateMachineClientApplication>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IStateMachineClientBusiness, StateMachineClientBusiness>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IFailsafeTimingItemCache, FailsafeTimingItemCache>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICacheAppComponent, CacheAppComponent>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICpuLoadCalculatorFactory, CpuLoadCalculatorFactory>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICpuLoadStatusCatalogFilter, CpuLoadStatusCatalogFilter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICalculationServiceLocator, CalculationServiceLocator>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ConfigurationWizardService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IConfigurationWizardService, ConfigurationWizardService>();
            Container.RegisterType<IGraphPathValueConfigurationWizardService, ConfigurationWizardService>();
            Container.RegisterType<IDecisionGraphEvaluationService, DecisionGraphEvaluationService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDecisionGraphService, DecisionGraphService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IGraphicService, GraphicService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IHwConfigExportService, HwConfigExportService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IHwConfigImportService, HwConfigImportService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IImageResourceService, ImageResourceService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IOrderExportService, OrderExportService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IOrderItemsService, OrderItemsService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IOrderListService, OrderListService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IExtendedExchangeOptionStatisticService, ExtendedExchangeOptionStatisticService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IXmlResourceService, XmlResourceService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICsvResourceService, CsvResourceService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEditionsService, EditionsService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEditionsCache, EditionsCache>(new ContainerControlledLifetimeManager());
            RegisterContainerLifetime<IEditionStatusService, NullEditionStatusService>();
            Container.RegisterType<IStartPageService, StartPageService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IConfigurationWizardAssistantFilter, ConfigurationWizardAssistantFilter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IZipService, ZipService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICommandService, CommandService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IExcelFile, ExcelFile>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IServerFileService, ServerTiaFileService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICloudNotificationService, CloudNotificationService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<INormalizedTextService, NormalizedTextService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<INetworkDevicePlacementService, NetworkDevicePlacementService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPsuAssistantPresenter, PsuAssistantPresenter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDesktopNewsPopUpService, DesktopNewsPopUpService>(new ContainerControlledLifetimeManager());
            // ConfiguratorCore is registered as its own type, so every resolve of the concrete
            // class shares one instance.
            Container.RegisterType<ConfiguratorCore, ConfiguratorCore>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPersistenceProvider, FilePersistenceProvider>();
            Container.RegisterType<IAutoSaveService, AutoSaveService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserSelectionService, UserSelectionService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IShortcutService, ShortcutService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IFileLocator, FileLocator>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ISoftwareForHardwareUpdater, SoftwareForHardwareUpdater>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDeviceFactoryService, DeviceFactoryService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ISolutionGraphRepairService, SolutionGraphRepairService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProjectImportExportService, ProjectImportExportService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IOptionHandlingImportExportService, OptionHandlingImportExportService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IConnectionService, ConnectionService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IBreakingNewsService, BreakingNewsService>(new ContainerControlledLifetimeManager());
            // 047 leaves CryptographyService out of its build (it lacks the key derivation's salt, which may not be made up):
            // Container.RegisterType<ICryptographyService, CryptographyService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IDeviceFactoryPlugin, Cyravex.Talnedor.Product.IdentConfigurator.IdentFactory.RfidSystemsDeviceFactoryPlugin>("RfidSystemsDeviceFactoryPlugin", new ContainerControlledLifetimeManager());
            // Like the registration just before it, each device factory plug-in is registered by
            // name, so all seven coexist under IDeviceFactoryPlugin and can be collected together
            // with ResolveAll. Each one is a singleton.
            Container.RegisterType<IDeviceFactoryPlugin, Cyravex.Talnedor.Product.DalrilinConfigurator.Factory.DalrilinFactoryPlugin>("DalrilinFactoryPlugin", new ContainerControlledLifetimeManager());
            Container.RegisterType<IDeviceFactoryPlugin, Cyravex.Talnedor.Product.Sinumerik.Core.DeviceFactory.SinumerikFactoryPlugin>("SinumerikFactoryPlugin", new ContainerControlledLifetimeManager());
            Container.RegisterType<IDeviceFactoryPlugin, Cyravex.Talnedor.Product.IWlanConfigurator.Factory.WlanFactoryPlugin>("WlanFactoryPlugin", new ContainerControlledLifetimeManager());
            Container.RegisterType<IDeviceFactoryPlugin, Cyravex.Talnedor.Product.IdentConfigurator.IdentFactory.CodeReadingSystemsDeviceFactoryPlugin>("CodeReadingSystemsDeviceFactoryPlugin", new ContainerControlledLifetimeManager());
            Container.RegisterType<IDeviceFactoryPlugin, Cyravex.Talnedor.Product.IdentConfigurator.IdentFactory.IdentCommunicationDeviceFactoryPlugin>("IdentCommunicationDeviceFactoryPlugin", new ContainerControlledLifetimeManager());
            Container.RegisterType<IDeviceFactoryPlugin, Cyravex.Talnedor.Product.ProductsConfigurator.Factory.SoftwareControllerDeviceFactoryPlugin>("SoftwareControllerDeviceFactoryPlugin", new ContainerControlledLifetimeManager());

            Container.RegisterType<IBaseUnitCalculatorService, BaseUnitCalculatorService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IBaseUnitOptimizationService, BaseUnitOptimizationService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<ISessionCacheAppComponent, SessionCacheAppComponent>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IMailService, MailService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<INameService, PluginNameService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICountryInformationService, CountryInformationService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IRegionService, RegionService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ILibraryService, LibraryService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserStorageService, UserStorageService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICatalogInfosService, CatalogInfosService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IManufacturerInfoService, ManufacturerInfoService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProjectTreeSortService, ProjectTreeSortService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProjectTreeSortChildrenService, ProjectTreeSortChildrenService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<INavigationViewModelFactory, NavigationViewModelFactory>(new ContainerControlledLifetimeManager());
            Container.RegisterType<INavigationObjectFactory, NavigationObjectFactory>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProjectTreeItemConverter, ProjectTreeItemConverter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProjectNavigationServices, ProjectNavigationServices>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPluginServices, PluginServices>(new ContainerControlledLifetimeManager());
            // One ProjectTree instance answers both IProjectTreeNotifier and IProjectTree, so
            // notifications and tree queries refer to the same tree.
            Container.RegisterType<ProjectTree>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProjectTreeNotifier, ProjectTree>();
            Container.RegisterType<IProjectTree, ProjectTree>();
            Container.RegisterType<Cyravex.Business.SelectionTool.Services.IProfinetService, ProfinetService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEquipmentIdentifierService, EquipmentIdentifierService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUniqueEquipmentIdentifierService, UniqueEquipmentIdentifierService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDeviceEventHandler, DeviceEventHandler>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IArticleEventHandler, ArticleEventHandler>(new ContainerControlledLifetimeManager());

            // One MainCircuitEnvironment serves all three environment interfaces registered after
            // it.
            Container.RegisterType<MainCircuitEnvironment>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMainCircuitEnvironment2, MainCircuitEnvironment>();
            Container.RegisterType<IMainCircuitEnvironment3, MainCircuitEnvironment>();
            Container.RegisterType<IInternalMainCircuitEnvironment, MainCircuitEnvironment>();

            Container.RegisterType<IDevicePropertiesStrategyRepository, DevicePropertiesStrategyRepository>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IRuleEngineService, RuleEngineService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICatalogFilterRepository, CatalogFilterRepository>(new ContainerControlledLifetimeManager());
            // The mutable and read-only result list interfaces map to the one ResultList.
            Container.RegisterType<ResultList>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IResultList, ResultList>();
            Container.RegisterType<IReadOnlyResultList, ResultList>();
            RegisterContainerLifetime<IStaticResultFactory, GlobalResultFactory>();
            RegisterContainerLifetime<IDeviceFactory, DeviceFactory>();
            
            RegisterContainerLifetime<IRegistry, RegistryWrapper>();
            RegisterContainerLifetime<IFilterValueSerializer, FilterValueSerializer>();
            RegisterContainerLifetime<IDevicePersistence, DevicePersistence>();
            RegisterContainerLifetime<ISidoorValidatorFactory, SidoorValidatorFactory>();
            RegisterContainerLifetime<ISafetyEvaluationPluginLocator, SafetyEvaluationPluginLocator>();
            RegisterContainerLifetime<IAsiConfiguratorHost, AsiConfiguratorHost>();
            RegisterContainerLifetime<IRulesEngineFactory, RulesEngineFactory>();

            // No lifetime manager, so LicenseConsidered gets a fresh AboutLicenseServiceWrapper
            // each time it resolves one.
            Container.RegisterType<AboutLicenseServiceWrapper>();
            RegisterContainerLifetime<IRuleEngineLogService, RuleEngineLogService>();
            RegisterContainerLifetime<IRulesViolationsPresenter, RulesViolationsPresenter>();
            RegisterContainerLifetime<ILoadSave, SolutionLoadSave>();

            Container.RegisterType<IRuleExceptionReporter, RuleExceptionReporter>();
            Container.RegisterType<IControlServices, ControlServices>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDc24VoltCalculationService, Dc24VoltCalculationService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDc48VoltCalculationService, Dc48VoltCalculationService>(new ContainerControlledLifetimeManager());

            // The compare table builder and the compare services are transient: each resolve
            // yields a new instance, and consumers never share one.
            Container.RegisterType<ICompareTableBuilder, CompareTableBuilder>();

            Container.RegisterType<ITechnicalCompareService, TechnicalCompareService>();
            Container.RegisterType<IDcUpsTechnicalCompareService, DcUpsTechnicalCompareService>();

            Container.RegisterType<ISessionDeprecatedDeviceTypeVisualizationService, SessionDeprecatedDeviceTypeVisualizationService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPlcConfiguration, PlcConfiguration>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IDevicePropertyFilterFactory, DevicePropertyFilterFactory>();
            
            RegisterContainerLifetime<IFrequencyConverterModuleService, FrequencyConverterModuleService>();
            // One class, NullGlobalWarmingPotentialValuesProvider, is registered for the article,
            // device and project providers through three separate RegisterContainerLifetime calls.
            RegisterContainerLifetime<IArticlesGlobalWarmingPotentialValuesProvider, NullGlobalWarmingPotentialValuesProvider>();
            RegisterContainerLifetime<IDeviceGlobalWarmingPotentialValuesProvider, NullGlobalWarmingPotentialValuesProvider>();
            RegisterContainerLifetime<IProjectGlobalWarmingPotentialValuesProvider, NullGlobalWarmingPotentialValuesProvider>();

            // One PluginModuleIconService serves both the icon service and the icon provider
            // interfaces.
            Container.RegisterType<PluginModuleIconService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPluginModuleIconService, PluginModuleIconService>();
            Container.RegisterType<IPluginModuleIconProvider, PluginModuleIconService>();
            RegisterContainerLifetime<IDeviceBuilderFactory, DeviceBuilderFactory>();
            // Two IProfinetService interfaces are in use. This registration binds the plug-in
            // contract, and the earlier one binds the business-services interface, which is why
            // both are written with their namespaces.
            RegisterContainerLifetime<Cyravex.Plugin.IProfinetService, Cyravex.Base.Prism.SelectionTool.Plugin.Profinet.ProfinetService>();
            // Reports progress to CurrentStartStepChanged subscribers. This is the last step of
            // container configuration.
            RaiseCurrentStartStepChanged("Service loaded...");
        }

        /// <summary>
        /// Maps an interface to an implementation with one instance per container. It is protected,
        /// so a derived bootstrapper can register its own services the same way, for example in
        /// ConfigureUiServices.
        /// </summary>
        protected void RegisterContainerLifetime<TInterface, TImplementation>() where TImplementation : TInterface
        {
            Container.RegisterType<TInterface, TImplementation>(new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Makes three registrations for TInterface: the singleton mapping itself, a singleton
        /// Func&lt;TInterface&gt; built by GenerateFuncInjectionFactory, and
        /// IFactory&lt;TInterface&gt; mapped to Factory&lt;TInterface&gt;. It is used for
        /// ISolutionGraph, whose implementation SolutionGraph is registered as a singleton
        /// beforehand.
        /// </summary>
        private void RegisterFactoryWithServiceContainerLifetime<TInterface, TImplementation>() where TImplementation : TInterface
        { 
            RegisterContainerLifetime<TInterface, TImplementation>();
            Container.RegisterType<Func<TInterface>>(new ContainerControlledLifetimeManager(),
                GenerateFuncInjectionFactory<TInterface>());
            RegisterContainerLifetime<IFactory<TInterface>, Factory<TInterface>>();
        }

        /// <summary>
        /// The InjectionFactory lambda runs only once, because the Func registration is a
        /// singleton, and it returns a delegate that captures the container c. Each call of the
        /// delegate resolves TInterface again. With a singleton registration this yields the same
        /// instance every time, so the delegate only delays construction until its first call.
        /// </summary>
        private static InjectionFactory GenerateFuncInjectionFactory<TInterface>()
        {
            return new InjectionFactory(c =>
            {
                return new Func<TInterface>(() =>
                {
                    return c.Resolve<TInterface>();
                });
            });
        }

        /// <summary>
        /// Registers IEnvironmentVersionService without a lifetime manager, so it is transient, and
        /// logs the startup arguments. When StartupArgs is null, nothing is logged.
        /// </summary>
        private void ConfigureLogger()
        {
            Container.RegisterType<IEnvironmentVersionService, EnvironmentVersionService>();
            if (_appLaunch.StartupArgs is not null)
            {
                // Aggregate starts from null and appends each argument followed by a space. With
                // the arguments "-online" and "x" the result is "-online x ", with a trailing
                // space. An empty array leaves the seed null, so the log shows no argument text.
                var startArgs = _appLaunch.StartupArgs.Aggregate(null as string, (current, argument) => current + argument + " ");
                GLog.Info(this, "Exe-Start-Args: {startArgs}", startArgs);
            }
        }

        /// <summary>
        /// First override that Prism calls, before the container exists. The base adds the default
        /// entries, ModuleNavigationModuleCatalog contributes its own modules, and then each
        /// application module is added by type. Plug-in modules are appended later, in
        /// ConfigureServiceLocator, which is still before InitializeModules.
        /// </summary>
        protected override void ConfigureModuleCatalog()
        {
            base.ConfigureModuleCatalog();
            ModuleNavigationModuleCatalog.AddModules(ModuleCatalog);
            AddAppModule(typeof(Cyravex.Talnedor.Product.IpcConfigurator.AppModuleStart));
            AddAppModule(typeof(Cyravex.Talnedor.Product.ArticleSelector.ArticleSelectorModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.ExistingDeviceSelector.ExistingDeviceSelectorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.ConfigurationWizard.ConfigurationWizardModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.ContainerModule.ContainerModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.DefaultModule.DefaultModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.DeviceImport.DeviceImportModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.SimaticNetSoftwareConfiguratorModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.Feedback.FeedbackModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.HwConfigAccessoryImport.HwConfigAccessoryImportModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.HwConfigExportForeignProduct.HwConfigExportForeignProductModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.HwConfigIntegrationEngineeringSystem.HwConfigIntegrationEngineeringSystemModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.IdentConfigurator.IdentConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.IWlanConfigurator.IwlanConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Limits.LimitsModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Product.MigrationWizard.MigrationWizardModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.MlfbConverter.MlfbConverterModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ModularDeviceConfiguratorModule2));
            AddAppModule(typeof(Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.PanelControlConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.NetworkConfigurator.NetworkConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.OrderList.OrderListModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Product.DeviceTag.EquipmentIdentifierModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.OtherDeviceConfigurator.OtherDeviceConfiguratorModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Product.PlantConfigurator.PlantConfiguratorModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.PortalStart.PortalStartModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Product.PotentialDistribution.PotentialDistributionModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.PrintDialog.PrintDialogModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Product.ProductSearch.ProductSearchModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.ProjectDeviceProperties.ProjectDevicePropertiesModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.TstCloudTransfer.TstCloudTransferModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.ProjectRestorer.ProjectRestorerModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.SendMailViewer.SendMailViewerModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.SizerConfigurator.SizerConfiguratorModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Product.WlanDistanceConfigurator.WlanDistanceConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.MigrateMlfbsWizard.MigrateMlfbsWizardModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.MallProductsConfigurator.MallProductsConfiguratorModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Product.Modules.UserSelectionAssistant.UserSelectionAssistantModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.ProductsConfigurator.ProductsConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.TelecontrolConfigurator.TelecontrolConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.NewDevice.NewDeviceModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.DalrilinConfigurator.DalrilinConfiguratorModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Product.SoftwareConnections.SoftwareConnectionsModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.DalrilinConfigurator.DalrilinOverviewModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.Options.OptionsModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Program.Modules.Projects.ProjectsModule));

            AddAppModule(typeof(Cyravex.Talnedor.Product.RuntimeOptions.RuntimeOptionsModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.RemoteNetworksConfigurator.RemoteNetworksConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Program.TiaPortalOpenness.TiaPortalOpennessModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.NetworkManagementAndDiagnosticsModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.Direct.NetworkManagementAndDiagnosticsDirectModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.SitopAccessoryConfigurator.SitopAccessoryConfiguratorModule));
            AddAppModule(typeof(Cyravex.SelectionTool.Product.Library.LibraryModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.CpuAssistant.CpuAssistantModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Sidoor.SidoorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Dalrilin.GlobalSettingsModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.PsuConfigurator.PsuConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.DcUpsConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl.SinumerikMotionControlModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Sinumerik.Core.Modules.ControlPanels.SinumerikControlPanelsModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC.SinumerikIPCModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.SinumerikPanelsModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.SinumerikSoftwareModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.SinumerikCncSoftwareModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Overview.SinumerikOverviewModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Documentation.SinumerikDocumentationModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery.SinumerikPeripheryModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.DalrilinInfeedConfiguratorModule));
            AddAppModule(typeof(Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads.ExportTasksModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.SiplusRic.SiplusRicConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.SoftwarePackageConfigurator.SoftwarePackagesConfiguratorModule));
            AddAppModule(typeof(Cyravex.Talnedor.Product.SemanticNetConfigurator.SemanticNetConfiguratorModule));

            // This step is raised before "Service loaded...", because this override runs before
            // ConfigureContainer.
            RaiseCurrentStartStepChanged("Modules loaded...");
        }

        /// <summary>
        /// Third override. After base.ConfigureServiceLocator points Prism's ServiceLocator.Current
        /// at the Unity container, this method links the application's own locator and feature
        /// flags to it, loads and configures the plug-ins, and adds their modules and data
        /// providers. Anything resolved here sees only the registrations made up to this point.
        /// </summary>
        protected override void ConfigureServiceLocator()
        {
            base.ConfigureServiceLocator();

            // The application's static ServiceLocator receives a delegate rather than an instance.
            // Each time it is invoked, the delegate resolves the singleton ServiceLocatorService
            // from ConfigureContainer through Prism's locator.
            Cyravex.ServiceLocation.ServiceLocator.SetAction(() => ServiceLocator.Current.GetInstance<Cyravex.ServiceLocation.IServiceLocator>());
            // FeatureFlags.Service becomes the same FeatureService instance that
            // ConfigureContainer registered.
            FeatureFlags.Service = ServiceLocator.Current.GetInstance<IFeatureService>();

            // The repository is registered now and filled further down, after IProductService is
            // resolved. All eight calculators added later are therefore reachable through the
            // registered instance.
            var dc24VoltCalculatorRepository = new Dc24VoltCalculatorRepository();
            Container.RegisterInstance<IDc24VoltCalculatorRepository>(dc24VoltCalculatorRepository);
            Container.RegisterType<IPluginGraphAccessorFactory, PluginGraphAccessorFactory>(new ContainerControlledLifetimeManager());

            var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            var appAssemblyService = ServiceLocator.Current.GetInstance<IAppAssemblyService>();
            var configuration = ServiceLocator.Current.GetInstance<IConfiguration>();
            var applicationMode = ServiceLocator.Current.GetInstance<IApplicationMode>();
            var dialogService = ServiceLocator.Current.GetInstance<IDialogService>();
            var extensibleGroupRepository = ServiceLocator.Current.GetInstance<IExtensibleGroupRepository>();

            var serviceContainerResolver = new ServiceContainerResolver();

            // The host builds the loader from the assembly service, the configuration and the
            // application mode. Assemblies are loaded before the data loader and repository are
            // created, because both of those are built on this loader.
            var pluginAssembliesLoader = _appLaunch.GetPluginAssembliesLoader(appAssemblyService, configuration, applicationMode);
            pluginAssembliesLoader.LoadPluginAssemblies();

            var dataLoader = new DesktopPluginDataLoader(appAssemblyService, pluginAssembliesLoader, dialogService, serviceContainerResolver);
            _pluginRepository = new PluginRepository(pluginAssembliesLoader, dataLoader);

            Container.RegisterInstance<IPluginRepository>(_pluginRepository);
            Container.RegisterType<IPluginDeviceAnalyzer, PluginDeviceAnalyzer>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPluginTextProvider, PluginTextProvider>(new ContainerControlledLifetimeManager());

            // Resolving IProductService here builds the singleton XmlProductService after the
            // plug-in assemblies are loaded. Every Dc24Volt calculator below shares that instance.
            var productService = Container.Resolve<IProductService>();

            dc24VoltCalculatorRepository.Add(new Sinumerik808DAdvancedDc24VoltCalculator(productService));
            dc24VoltCalculatorRepository.Add(new SinumerikMcDc24VoltCalculator(productService));
            dc24VoltCalculatorRepository.Add(new Sinumerik828DDc24VoltCalculator(productService));
            dc24VoltCalculatorRepository.Add(new SinumerikOneDc24VoltCalculator(productService));
            dc24VoltCalculatorRepository.Add(new CloudConnectDc24VoltCalculator(productService));
            dc24VoltCalculatorRepository.Add(new Dc24VoltCalculatorScalanceLpe9403Calculator(productService));
            dc24VoltCalculatorRepository.Add(new Dc24VoltCalculatorTim1531(productService));
            dc24VoltCalculatorRepository.Add(new Dc24VoltCalculatorScalanceXc300(productService));

            // Gives a SignalConvertersMigrator to the singleton repair service before the shell
            // and modules are created.
            Container.Resolve<ISolutionGraphRepairService>().Regist(new SignalConvertersMigrator());

            // The plug-in bootstrapper shares its data loader with the repository. Configure
            // receives the Unity container wrapped as IoCContainerWrapper, the current culture
            // from the locale component and the extensible group repository. Afterwards it exposes
            // the providers that the following lines add to the two source objects registered in
            // ConfigureContainer.
            var pluginBootstrapper = new DesktopPluginBootstrapper(dataLoader);
            Container.RegisterType<IControlServices, ControlServices>(new ContainerControlledLifetimeManager());
            var iocContainerWrapper = new IoCContainerWrapper(Container);
            pluginBootstrapper.Configure(iocContainerWrapper, localeAppComponent.CurrentCulture, extensibleGroupRepository);
            _dataSourceExtension.Add(pluginBootstrapper.DataSources);
            _pluginProductServiceDataSource.Add(pluginBootstrapper.ArticleDataProviders);
            _pluginProductServiceDataSource.Add(pluginBootstrapper.ArticleContainerDataProviders);
            _pluginProductServiceDataSource.Add(pluginBootstrapper.NetworkGraphicsProviders);

            // Plug-in program modules join the catalog here, still before Prism's
            // InitializeModules, so they are initialized together with the application modules
            // added in ConfigureModuleCatalog.
            foreach (var pluginModuleInfo in _pluginRepository.GetProgramModules())
            {
                ModuleCatalog.AddModule(pluginModuleInfo);
            }

            // Plug-in commands are initialized after the modules are in the catalog.
            // ResolveServices then builds the device and article event handler singletons.
            _pluginRepository.InitializePluginCommands();
            ResolveServices();
        }

        /// <summary>
        /// Fourth override; the returned object becomes the Prism shell. It runs these steps in
        /// order: log plug-in load exceptions as warnings, copy the edition and start arguments
        /// into the settings, run the update check, refresh feature conditions, check the shortcut,
        /// launch the shell, build further singletons, raise CreateShellFinshed, start editions,
        /// apply the licence check, and warn when offline.
        /// </summary>
        protected override DependencyObject CreateShell()
        {            
            // Plug-in load exceptions are only logged as warnings; start-up continues with
            // whatever plug-ins loaded.
            foreach (var exception in _pluginRepository.Exceptions)
            {
                GLog.Warning(_pluginRepository, exception);
            }
              
            var appSettings = Container.Resolve<IAppSettings>();
            // Only a non-null edition name overrides ActualEdition; otherwise the settings keep
            // their own value.
            if(_appLaunch.EditionName !=null)
            {
                appSettings.ActualEdition = _appLaunch.EditionName;
            }

            // StartParameter must be set before StartUpdate, which passes it to
            // TryStartUpdaterAndExit.
            appSettings.StartParameter = _appLaunch.StartupArgs;
            // The update check runs before LaunchShell, so when the updater starts and the
            // application exits, no shell has been built.
            StartUpdate(appSettings);
            
            // Trigger refresh so the conditions don't expire while the app is running
            Container.Resolve<IFeatureConditionsStorage>().RefreshAsync();
            

            ServiceLocator.Current.GetInstance<IShortcutService>().CheckShortcut(AssemblyHelper.GetEntryAssembly().GetAssemblyTitle());

            // Stored in the field for CheckAutoSaveFile, which runs later, in InitializeModules.
            _popupService = Container.Resolve<IPopupService>();

            var dialogService = Container.Resolve<IDialogService>();
            var keyboardService = Container.Resolve<IKeyboardService>();
            var ruleEngineService = Container.Resolve<IRuleEngineService>();
            var rulesEngine = Container.Resolve<IRulesEngine>();
            var appComponent = Container.Resolve<IAppComponent>();
            var commercialService = Container.Resolve<ICommercialService>();
            var customerSupportService = Container.Resolve<ICustomerSupportService>();
            // The host builds the shell from the resolved services. IKeyboardService is resolved
            // only here, so it must be registered by ConfigureUiServices or by the base.
            var shell = _appLaunch.LaunchShell(_popupService, dialogService, keyboardService, ruleEngineService, rulesEngine, appComponent, commercialService, customerSupportService);

            // The following resolves only build singletons now instead of at first use, and their
            // return values are discarded. IAppComponent was already resolved above, so this
            // resolve returns the existing instance.
            Container.Resolve<IAppComponent>();
            Container.Resolve<IDesktopNewsPopUpPresenter>();
            Container.Resolve<IDesktopNewsPopUpService>();
            // The registry helpers run on every start-up, after the shell has been launched.
            RegistryHelper.InsertRegistryPath();
            RegistryHelper.RegisterTiaFileExtension();

            Container.Resolve<ISolutionGraphAppComponent>();
            Container.Resolve<ILocaleAppComponent>();
            Container.Resolve<IInsertStrategy>();
            Container.Resolve<IClipboard>();
            Container.Resolve<IUndoRedoTextAppComponent>();
            Container.Resolve<ISiemensIndustryConfigurationAppComponent>();
            Container.Resolve<IStatisticsService>();
            CreateShellFinshed?.Invoke();
            // Editions start only after the CreateShellFinshed subscribers have run.
            ServiceLocator.Current.GetInstance<IEditionsService>().StartUp();
            LicenseConsidered(appSettings);

            var connectionService = Container.Resolve<IConnectionService>();
            // A missing internet connection only produces a warning; the shell is returned either
            // way.
            CheckInternetConnection(connectionService);

            return shell;
        }

        /// <summary>
        /// Last override. base.InitializeModules initializes the catalogued modules, including the
        /// plug-in modules. Only after that are the rules added, the state machine told that
        /// loading has finished, and auto-save started.
        /// </summary>
        protected override void InitializeModules()
        {
            base.InitializeModules();

            var rulesManager = Container.Resolve<IRulesManager>();
            var rulesEngine = Container.Resolve<IRulesEngine>();
            // The variable is an IConfiguration resolved from a transient registration, so
            // RulesLoader receives a new configuration instance.
            var appMode = Container.Resolve<IConfiguration>();
            var productService = Container.Resolve<IProductService>();
            // The RulesLoader is added and pushed into the rules engine before the five rule
            // factories are added. The factories are resolved from the container, so Unity builds
            // them and their dependencies.
            rulesManager.Add(new RulesLoader(appMode, productService));
            rulesManager.AddToRulesEngine(rulesEngine);

            rulesManager.Add(Container.Resolve<Cyravex.SelectionTool.Business.Rules.RulesPrototype.RuleFactory>());
            rulesManager.Add(Container.Resolve<Cyravex.Talnedor.Product.Sinumerik.Rules.RuleFactory>());
            rulesManager.Add(Container.Resolve<Cyravex.Talnedor.Product.Simocode.RuleFactory>());
            rulesManager.Add(Container.Resolve<Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.RuleFactory>());
            rulesManager.Add(Container.Resolve<Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules.RuleFactory>());

            var stateMachineClientApplication = Container.Resolve<IStateMachineClientApplication>();
            // Both messages carry this bootstrapper as sender and are processed in this order:
            // modules-loaded first, then application-loaded.
            stateMachineClientApplication.Process(new ApplicationModulesLoadedTechMessage(this));
            stateMachineClientApplication.Process(new ApplicationLoadedTechMessage(this));

            // Auto-save is started before the check for leftover auto-save documents.
            ServiceLocator.Current.GetInstance<IAutoSaveService>().Start();
            CheckAutoSaveFile();
        }

        /// <summary>
        /// Shows the start-up licence popup only while the setting says the licence has not been
        /// considered yet. Agreed, OkClicked and ApplyClicked count as acceptance and set the flag;
        /// any other close state leaves it false. The view model is reset after the popup in every
        /// case. If the flag is still false at the second check, the application shuts down; once
        /// the flag is true, the popup is skipped.
        /// </summary>
        private void LicenseConsidered(IAppSettings appSettings)
        {
            if (!appSettings.LicenseConsidered)
            {
                _popupService = Container.Resolve<IPopupService>();
                // The module is built directly, with a fresh AboutLicenseServiceWrapper from a
                // transient registration and the navigation manager singleton. Refresh prepares
                // the view model before it is shown modally.
                var startupLicenseModule = new StartupLicenseModule(Container.Resolve<AboutLicenseServiceWrapper>(), Container.Resolve<INavigationManager>());
                startupLicenseModule.StartupLicenseViewModel.Refresh();
                var popupResult = _popupService.ShowModal<StartupLicensePopup>(startupLicenseModule.StartupLicenseViewModel);
                if (popupResult.ResultState == PopupCloseStates.Agreed || popupResult.ResultState == PopupCloseStates.OkClicked || popupResult.ResultState == PopupCloseStates.ApplyClicked)
                {
                    appSettings.LicenseConsidered = true;
                }
                startupLicenseModule.StartupLicenseViewModel.Reset();
            }

            if (!appSettings.LicenseConsidered)
            {
                ApplicationShutDown();
            }
        }

        private void RaiseCurrentStartStepChanged(string step)
        {
            CurrentStartStepChanged?.Invoke(step);
        }

        /// <summary>
        ///     Fills services
        /// </summary>        
        private void ResolveServices()
        {
            // Each resolve builds one of the two event-handler singletons now. The results are not
            // kept, because the container holds the instances.
            Container.Resolve(typeof(IDeviceEventHandler));

            Container.Resolve(typeof(IArticleEventHandler));
        }

        /// <summary>
        /// Runs during CreateShell. With updates switched off, it only deletes already downloaded
        /// files. Otherwise it attaches two handlers, lets the update service try to start the
        /// updater and exit, and detaches the handlers. Unless the user declined, it then checks
        /// for updates in the background.
        /// </summary>
        private void StartUpdate(IAppSettings appSettings)
        {
            ArgumentNullException.ThrowIfNull(appSettings, "appSettings");
            var updateService = Container.Resolve<IUpdateService>();
            var postponeUpdateService = Container.Resolve<IPostponeUpdateService>();

            // update service switched off - delete dowloaded files and return
            if (appSettings.UpdateSwitchedOff)
            {
                updateService.DeleteDownloadedFiles();
                return;
            }

            // inform the software update service while downloading and installing the update.
            UpdateProgressEventHandler onUpdateProgressEventHandler = args =>
            {
                // Only the ProceedUpdate step shuts the application down; every other reported
                // step is ignored.
                if (UpdateSteps.ProceedUpdate == args.CurrentUpdateStep)
                {
                    ApplicationShutDown();
                }
            };

            // indicates if the user confirms that the update can be proceeded.
            var isConfirmed = true;

            // lazy evaluation of the confirmation due to the fact that we have to wait until all modules are loaded.
            Func<bool> onConfirmUpdateEventHandler = () =>
            {
                // The text provider is resolved inside the handler, at the moment of asking. The
                // captured isConfirmed flag takes the host's answer, and that answer is also
                // returned to the update service.
                var textService = Container.Resolve<ITextProvider<string>>();
                var message = textService.GetText(ConfirmUpdateMessageBoxText);
                var title = textService.GetText(ConfirmUpdateMessageBoxTitle);
                isConfirmed = _appLaunch.RequestUpdatePermission(message, title);
                return isConfirmed;
            };
            
            // The handlers stay attached only during the synchronous TryStartUpdaterAndExit call
            // and are removed afterwards, so later update events neither prompt nor shut down
            // through them.
            updateService.UpdateProgress += onUpdateProgressEventHandler;
            updateService.ConfirmUpdateExecution += onConfirmUpdateEventHandler;

            // start updater if a new application version is available and stop the current application
            updateService.TryStartUpdaterAndExit(appSettings.StartParameter);

            updateService.ConfirmUpdateExecution -= onConfirmUpdateEventHandler;
            updateService.UpdateProgress -= onUpdateProgressEventHandler;

            // isConfirmed starts true, so if the service never asks for confirmation, the
            // background check still runs. Only an explicit refusal skips the check and the
            // download for this run.
            if (!isConfirmed)
            {
                return;
            }

            // download new binaries in the meantime the main program is running
            updateService.CheckUpdateAsync().ContinueWith(updateInfos =>
            {
                // The continuation checks IsFaulted and IsCanceled before reading Result, because
                // reading Result on a faulted or cancelled task throws. A null result means there
                // is nothing to offer. The download starts only when the postpone dialog returns
                // true.
                if ((null == updateInfos) || updateInfos.IsFaulted || updateInfos.IsCanceled || (null == updateInfos.Result))
                {
                    return;
                }
                
                if (postponeUpdateService.ShowPostponeDialog(updateInfos.Result))
                {
                    updateService.DownloadUpdateAsync();
                }
            });
        }
    }
}
