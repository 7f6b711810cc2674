// Missing type of this part, written from its callers (089's CpdDesktopPlugin): the designer's view of the host's backend services.
using Cyravex.Graph;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Hands on every backend service of the host container that it is given (at construction or by <see cref="Init"/>).
    /// </summary>
    public class CpdBackendServiceContainer : ICpdBackendServiceContainer
    {
        /// <summary>
        /// The wrapped container; every property reads it at call time, so nothing is copied and a
        /// null container makes each property read throw NullReferenceException.
        /// </summary>
        private IBackendServiceContainer m_Inner;

        /// <summary>
        /// Goes through Init so construction and later re-initialisation share one path.
        /// </summary>
        public CpdBackendServiceContainer(IBackendServiceContainer backendServiceContainer)
        {
            Init(backendServiceContainer);
        }

        /// <summary>
        /// Replaces the container without checks; since no service is cached, every property
        /// immediately forwards to the new container.
        /// </summary>
        public void Init(IBackendServiceContainer backendServiceContainer)
        {
            m_Inner = backendServiceContainer;
        }

        /// <summary>
        /// Each property is a pure pass-through, so the instance returned is whatever the current
        /// inner container hands out at that moment.
        /// </summary>
        public IApplicationSettings ApplicationSettings => m_Inner.ApplicationSettings;

        public ICatalogDataProvider CatalogDataProvider => m_Inner.CatalogDataProvider;

        public IChangeTracker ChangeTracker => m_Inner.ChangeTracker;

        public ICultureProvider CultureProvider => m_Inner.CultureProvider;

        public IDeviceFactory DeviceFactory => m_Inner.DeviceFactory;

        public IFeatureService Features => m_Inner.Features;

        public IFileExchange FileExchange => m_Inner.FileExchange;

        public IReadOnlyGraph Graph => m_Inner.Graph;

        /// <summary>
        /// Two main-circuit environment interfaces from different namespaces are both forwarded;
        /// the qualified type names keep them apart.
        /// </summary>
        public Cyravex.Plugin.Product.LoadFeeder2.IMainCircuitEnvironment2 MainCircuitEnvironment2 => m_Inner.MainCircuitEnvironment2;

        public Cyravex.Plugin.Product.ElectricalSettings.IMainCircuitEnvironment3 MainCircuitEnvironment3 => m_Inner.MainCircuitEnvironment3;

        public IMotionControl MotionControl => m_Inner.MotionControl;

        public Cyravex.Plugin.MotionControl.IPlcConfiguration PlcConfiguration => m_Inner.PlcConfiguration;

        public INameService NameService => m_Inner.NameService;

        public IPriceService PriceService => m_Inner.PriceService;

        public IPluginCommandProvider PluginCommandProvider => m_Inner.PluginCommandProvider;

        public IProjectTree ProjectTree => m_Inner.ProjectTree;

        public IReporting Reporting => m_Inner.Reporting;

        public Cyravex.Plugin.Dos.IDosService DosService => m_Inner.DosService;

        public Cyravex.Plugin.MalwareScan.IMalwareScanService MalwareScanService => m_Inner.MalwareScanService;

        public IDeviceBuilderFactory DeviceBuilderFactory => m_Inner.DeviceBuilderFactory;

        public IResolver Resolver => m_Inner.Resolver;

        /// <summary>
        /// SessionStorage and StorageContainer are forwarded like the rest; nothing here creates or
        /// owns storage.
        /// </summary>
        public IPersistentStorage SessionStorage => m_Inner.SessionStorage;

        public IPluginSignalRService SignalRService => m_Inner.SignalRService;

        public IStatistics Statistics => m_Inner.Statistics;

        public IStatusCalculationService StatusCalculationService => m_Inner.StatusCalculationService;

        public IPersistentStorageContainer StorageContainer => m_Inner.StorageContainer;

        public ITechnicalDataProvider TechnicalDataProvider => m_Inner.TechnicalDataProvider;

        public ITransactionNotification TransactionNotification => m_Inner.TransactionNotification;

        public ITranslatorFactory TranslatorFactory => m_Inner.TranslatorFactory;

        public IUserSettings UserSettings => m_Inner.UserSettings;

        /// <summary>
        /// Adding a service to the interface takes one more forwarding line of this form; the
        /// container itself holds no other state.
        /// </summary>
        public IContextProvider ContextProvider => m_Inner.ContextProvider;

        public IProfinetService ProfinetService => m_Inner.ProfinetService;

        public IFrequencyConverterModuleService FrequencyConverterModuleService => m_Inner.FrequencyConverterModuleService;
    }
}
