using Cyravex.Graph;
using Cyravex.Shared.FeatureFlag;
using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    /// <summary>
    /// A container wich contains all Backend services available for a Plugin.
    /// </summary>
    [PublicAPI]
    public interface IBackendServiceContainer
    {
        /// <summary>
        /// The ApplicationSettings
        /// </summary>
        IApplicationSettings ApplicationSettings { get; }

        /// <summary>
        /// The CatalogDataProvider to query fast catalog data.
        /// </summary>
        ICatalogDataProvider CatalogDataProvider { get; }

        /// <summary>
        /// The ChangeTracker
        /// </summary>
        IChangeTracker ChangeTracker { get; }

        /// <summary>
        /// The CultureProvider to query the current culture.
        /// </summary>
        ICultureProvider CultureProvider { get; }

        /// <summary>
        /// The DeviceFactory to create IDevice from ArticleNumber's.
        /// </summary>
        IDeviceFactory DeviceFactory { get; }

        /// <summary>
        /// The features
        /// </summary>
        IFeatureService Features { get; }

        /// <summary>
        /// The FileExchange to interact with the filesystem.
        /// </summary>
        IFileExchange FileExchange { get; }

        /// <summary>
        /// The IGraph Interface.
        /// </summary>
        IReadOnlyGraph Graph { get; }

        /// <summary>
        /// Environment to access the MainCircuit.
        /// </summary>
        Product.LoadFeeder2.IMainCircuitEnvironment2 MainCircuitEnvironment2 { get; }
        /// <summary>
        /// Gives access to the newer main circuit environment. The older MainCircuitEnvironment2 is
        /// still offered so that existing plugins keep working.
        /// </summary>
        Product.ElectricalSettings.IMainCircuitEnvironment3 MainCircuitEnvironment3 { get; }

        /// <summary>
        /// MotionControl gives access to algorithms to calculate parameter settings for
        /// different applications.
        /// </summary>
        IMotionControl MotionControl { get; }
        /// <summary>
        /// Has a default body that returns null, so an implementation may leave it out. Callers
        /// must check the result for null.
        /// </summary>
        MotionControl.IPlcConfiguration PlcConfiguration => default;

        /// <summary>
        /// The NameService
        /// </summary>
        INameService NameService { get; }

        /// <summary>
        /// The PriceService to calculate device and accessory prices.
        /// </summary>
        IPriceService PriceService { get; }

        /// <summary>
        /// Gives the provider through which plugins register their PluginCommand placements.
        /// </summary>
        IPluginCommandProvider PluginCommandProvider { get; }

        /// <summary>
        /// The ProjectTree
        /// </summary>
        IProjectTree ProjectTree { get; }

        /// <summary>
        /// The Reporting
        /// </summary>
        IReporting Reporting { get; }

        /// <summary>
        /// These members have default bodies that return null, so hosts compiled before they were
        /// added still implement the interface. Always check the result for null.
        /// </summary>
        Dos.IDosService DosService => default;
        MalwareScan.IMalwareScanService MalwareScanService => default;
        virtual IDeviceBuilderFactory DeviceBuilderFactory => default;

        /// <summary>
        /// The IResolver to get Services registered in the SelectionTool.
        /// </summary>
        IResolver Resolver { get; }

        /// <summary>
        /// The SessionStorage
        /// </summary>
        IPersistentStorage SessionStorage { get; }

        /// <summary>
        /// The SignalR to communicate to the backend
        /// </summary>
        virtual IPluginSignalRService SignalRService => default;

        /// <summary>
        /// The Statistics
        /// </summary>
        IStatistics Statistics { get; }

        /// <summary>
        /// The StatusCalculationService to calculate the Status Combination Bars.
        /// </summary>
        IStatusCalculationService StatusCalculationService { get; }

        /// <summary>
        /// The StorageContainer to storage files in the server workspace.
        /// </summary>
        IPersistentStorageContainer StorageContainer { get; }

        /// <summary>
        /// The TechnicalDataProvider to query the technical data without the IGraph.
        /// </summary>
        ITechnicalDataProvider TechnicalDataProvider { get; }

        /// <summary>
        /// The TransactionNotification
        /// </summary>
        ITransactionNotification TransactionNotification { get; }

        /// <summary>
        /// The TranslatorFactory
        /// </summary>
        ITranslatorFactory TranslatorFactory { get; }

        /// <summary>
        /// The UserSettings
        /// </summary>
        IUserSettings UserSettings { get; }

        /// <summary>
        /// The ContextProvider
        /// </summary>
        IContextProvider ContextProvider { get; }

        /// <summary>
        /// Also defaults to null when the host does not override it.
        /// </summary>
        IProfinetService ProfinetService => default;
        IFrequencyConverterModuleService FrequencyConverterModuleService => default;
    }



}
