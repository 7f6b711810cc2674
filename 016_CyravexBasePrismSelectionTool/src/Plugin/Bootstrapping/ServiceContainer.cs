/*
 * Exposes one set of plugin service properties by forwarding each one to one of two wrapped
 * containers. NavigationService, PopupService and MessageViewer come from the platform container,
 * and every other property comes from the backend container. The class keeps no state besides the
 * two references. Each getter reads the wrapped container's property again on every access, so a
 * replaced service there shows through at once. The constructor stores its arguments unchecked, so
 * a null container only fails when one of its properties is first read.
 */
using System;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping
{
    [Obsolete]
    internal class ServiceContainer : IServiceContainer
    {
        /// <summary>
        /// Source of the UI-side services only: navigation, popups and the message viewer.
        /// </summary>
        private readonly IPlatformServiceContainer _platformServiceContainer;
        /// <summary>
        /// Source of every other service this class exposes, including both storage properties and
        /// the SignalR service.
        /// </summary>
        private readonly IBackendServiceContainer _backendServiceContainer;

        /// <summary>
        /// Both containers must be set before any property is read. Nothing is copied or resolved
        /// here, so construction itself cannot fail on a missing service.
        /// </summary>
        public ServiceContainer(IPlatformServiceContainer platformServiceContainer, IBackendServiceContainer backendServiceContainer)
        {
            _platformServiceContainer = platformServiceContainer;
            _backendServiceContainer = backendServiceContainer;
        }

        public ICatalogDataProvider CatalogDataProvider => _backendServiceContainer.CatalogDataProvider;
        
        public IChangeTracker ChangeTracker => _backendServiceContainer.ChangeTracker;

        public IDeviceFactory DeviceFactory => _backendServiceContainer.DeviceFactory;

        public IFeatureService Features => _backendServiceContainer.Features;

        public IReadOnlyGraph Graph => _backendServiceContainer.Graph;

        public IMotionControl MotionControl => _backendServiceContainer.MotionControl;

        public INameService NameService => _backendServiceContainer.NameService;

        public IPriceService PriceService => _backendServiceContainer.PriceService;

        public IMainCircuitEnvironment2 MainCircuitEnvironment2 => _backendServiceContainer.MainCircuitEnvironment2;

        public IMainCircuitEnvironment3 MainCircuitEnvironment3 => _backendServiceContainer.MainCircuitEnvironment3;

        public ITechnicalDataProvider TechnicalDataProvider => _backendServiceContainer.TechnicalDataProvider;

        public IApplicationSettings ApplicationSettings => _backendServiceContainer.ApplicationSettings;

        public IResolver Resolver => _backendServiceContainer.Resolver;

        public IProjectTree ProjectTree => _backendServiceContainer.ProjectTree;

        public IReporting Reporting => _backendServiceContainer.Reporting;

        public IStatistics Statistics => _backendServiceContainer.Statistics;

        /// <summary>
        /// StorageContainer and SessionStorage below are two separate backend properties, one of
        /// type IPersistentStorageContainer and one of type IPersistentStorage, and neither is
        /// derived from the other here.
        /// </summary>
        public IPersistentStorageContainer StorageContainer => _backendServiceContainer.StorageContainer;

        public ITransactionNotification TransactionNotification => _backendServiceContainer.TransactionNotification;

        public ITranslatorFactory TranslatorFactory => _backendServiceContainer.TranslatorFactory;

        public IStatusCalculationService StatusCalculationService => _backendServiceContainer.StatusCalculationService;

        public ICultureProvider CultureProvider => _backendServiceContainer.CultureProvider;

        public IFileExchange FileExchange => _backendServiceContainer.FileExchange;

        /// <summary>
        /// The three platform-backed properties are grouped here, apart from the backend ones
        /// around them.
        /// </summary>
        public INavigationService NavigationService => _platformServiceContainer.NavigationService;

        public IPluginPopupService PopupService => _platformServiceContainer.PopupService;

        public IPersistentStorage SessionStorage => _backendServiceContainer.SessionStorage;

        public IUserSettings UserSettings => _backendServiceContainer.UserSettings;

        public IContextProvider ContextProvider => _backendServiceContainer.ContextProvider;

        public IPluginSignalRService SignalRService => _backendServiceContainer.SignalRService;

        public IMessageViewer MessageViewer => _platformServiceContainer.MessageViewer;

        public IPluginCommandProvider PluginCommandProvider => _backendServiceContainer.PluginCommandProvider;
    }
}
