/*
 * Wraps an existing backend service container and forwards every member to it except Graph, which
 * returns the graph passed to the constructor. Code that reads its services from an
 * IBackendServiceContainer, such as LineSideDeviceProvider.Initialize, can therefore run against a
 * different graph while keeping all the other services. Both references are stored as given and
 * never reassigned.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.FeatureFlag;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// Combines TST backendServices with a custom graph
    /// </summary>
    internal sealed class BackendServicesForMigration : IBackendServiceContainer
    {
        /// <summary>
        /// Source of every service except the graph; the constructor accepts it without a null
        /// check, so a null here only fails when a forwarding property is read.
        /// </summary>
        private readonly IBackendServiceContainer _tstServices;
        private readonly IReadOnlyGraph _graph;

        public BackendServicesForMigration(IBackendServiceContainer tstServices, IReadOnlyGraph graph)
        {
            _tstServices = tstServices;
            _graph = graph;
        }

        /// <summary>
        /// Each forwarding property reads the wrapped container on every access, so anything it
        /// changes later shows up here as well.
        /// </summary>
        public IApplicationSettings ApplicationSettings => _tstServices.ApplicationSettings;
        public ICatalogDataProvider CatalogDataProvider => _tstServices.CatalogDataProvider;
        public IChangeTracker ChangeTracker => _tstServices.ChangeTracker;
        public Cyravex.Plugin.ICultureProvider CultureProvider => _tstServices.CultureProvider;
        public IDeviceFactory DeviceFactory => _tstServices.DeviceFactory;
        public IFeatureService Features => _tstServices.Features;
        public IFileExchange FileExchange => _tstServices.FileExchange;

        /// <summary>
        /// The one member not forwarded: the wrapped container's own Graph is ignored entirely.
        /// </summary>
        public IReadOnlyGraph Graph => _graph;

        public IMainCircuitEnvironment2 MainCircuitEnvironment2 => _tstServices.MainCircuitEnvironment2;
        public IMainCircuitEnvironment3 MainCircuitEnvironment3 => _tstServices.MainCircuitEnvironment3;

        public IMotionControl MotionControl => _tstServices.MotionControl;
        public Cyravex.Plugin.INameService NameService => _tstServices.NameService;
        public IPriceService PriceService => _tstServices.PriceService;
        public IPluginCommandProvider PluginCommandProvider => _tstServices.PluginCommandProvider;
        public IProjectTree ProjectTree => _tstServices.ProjectTree;
        public IReporting Reporting => _tstServices.Reporting;
        public IResolver Resolver => _tstServices.Resolver;
        public IPersistentStorage SessionStorage => _tstServices.SessionStorage;
        public IStatistics Statistics => _tstServices.Statistics;
        public Cyravex.Plugin.IStatusCalculationService StatusCalculationService => _tstServices.StatusCalculationService;
        public IPersistentStorageContainer StorageContainer => _tstServices.StorageContainer;
        public ITechnicalDataProvider TechnicalDataProvider => _tstServices.TechnicalDataProvider;
        public ITransactionNotification TransactionNotification => _tstServices.TransactionNotification;
        public ITranslatorFactory TranslatorFactory => _tstServices.TranslatorFactory;
        public IUserSettings UserSettings => _tstServices.UserSettings;
        public IContextProvider ContextProvider => _tstServices.ContextProvider;
    }
}
