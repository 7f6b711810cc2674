// Written from their callers (016's implementations PluginTransactionNotification, TranslatorFactory, ArticleTranslator,
// ServiceContainer, and the plug-ins 089/091/270/276): host services that a plug-in reaches through its containers.
using System.Globalization;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Plugin;

/// <summary>
///   Calls the registered actions when a transaction changes the project graph.
/// </summary>
[PublicAPI]
public interface ITransactionNotification
{
    void Register(Action<IGraph, GraphChangeSet> action);

    void UnRegister(Action<IGraph, GraphChangeSet> action);
}

/// <summary>
///   Creates texts of articles and of text ids in the current culture.
/// </summary>
[PublicAPI]
public interface ITranslatorFactory
{
    ArticleText ForArticle(string mlfb);

    IProgramText ForText(string id, ProgramTextEffect effect, params object[] args);

    IProgramText ForText(string id, params object[] args);

    IProgramText ForText(string id, ProgramTextEffect effect);

    /// <summary>A factory whose article texts are read against the given graph.</summary>
    ITranslatorFactory ForLocalGraph(IReadOnlyGraph graph);
}

/// <summary>
///   Translates an article number into its name and description in the current culture.
/// </summary>
[PublicAPI]
public interface ITranslator
{
    string Name(string mlfb);

    string Description(string mlfb);
}

/// <summary>
///   Status messages of the objects of the project tree.
/// </summary>
[PublicAPI]
public interface IStatusCalculationService
{
    IEnumerable<StatusMessage> GetMessages(string objectId);

    IEnumerable<StatusMessage> GetMessages(IReadOnlyDevice device);

    IEnumerable<StatusMessage> GetMessages(IReadOnlyGroup group);

    /// <summary>Messages of the object itself, without those of its children.</summary>
    IEnumerable<StatusMessage> GetMessagesDirect(string objectId);

    IEnumerable<StatusMessage> GetMessagesDirect(IReadOnlyDevice device);

    IEnumerable<StatusMessage> GetMessagesDirect(IReadOnlyGroup group);

    CalculationResultType GetStatus(IReadOnlyDevice device);

    CalculationResultType GetStatus(IReadOnlyGroup group);

    /// <summary>
    /// Stores the result a status rule computed for the object; the host shows it as the object's status.
    /// </summary>
    void UpdateResult(string objectId, Guid ruleId, CalculationResult result);

    /// <summary>
    /// The same for the object itself, as the drive-sizing rules (099) hand it in.
    /// </summary>
    void UpdateResult(IReadOnlyAccessor accessor, Guid ruleId, CalculationResult result) => UpdateResult(accessor?.Id, ruleId, result);

    /// <summary>
    /// The same for a plug-in module (its id names it), as the safety evaluation (275) reports its automatic changes.
    /// </summary>
    void UpdateResult(string moduleId, ProgramModule module, Guid ruleId, CalculationResult result) => UpdateResult(moduleId, ruleId, result);

    /// <summary>
    /// Marks the rule's result for the object as pending (still being calculated).
    /// </summary>
    void SetPending(string objectId, Guid ruleId);

    /// <summary>
    /// Registers a listener that is told each time the status of objects changed.
    /// </summary>
    void RegisterListener(IStatusUpdateListener listener);

    /// <summary>
    /// Removes a listener registered with <see cref="RegisterListener" />; it is told no more.
    /// </summary>
    void UnregisterListener(IStatusUpdateListener listener);

    /// <summary>
    /// Registers a handler, held weakly (the registration does not keep its target alive), that is called each time the status of objects changed.
    /// </summary>
    void RegisterWeak<TEventArgs>(EventHandler<TEventArgs> handler) where TEventArgs : EventArgs;

    /// <summary>
    /// Removes a handler registered with <see cref="RegisterWeak{TEventArgs}" />.
    /// </summary>
    void UnregisterWeak<TEventArgs>(EventHandler<TEventArgs> handler) where TEventArgs : EventArgs;
}

/// <summary>
///   All services of a plug-in in one container (the older form of the backend and platform containers).
/// </summary>
[PublicAPI]
public interface IServiceContainer
{
    IApplicationSettings ApplicationSettings { get; }
    ICatalogDataProvider CatalogDataProvider { get; }
    IChangeTracker ChangeTracker { get; }
    IContextProvider ContextProvider { get; }
    ICultureProvider CultureProvider { get; }
    IDeviceFactory DeviceFactory { get; }
    IFeatureService Features { get; }
    IFileExchange FileExchange { get; }
    IReadOnlyGraph Graph { get; }
    IMainCircuitEnvironment2 MainCircuitEnvironment2 { get; }
    IMainCircuitEnvironment3 MainCircuitEnvironment3 { get; }
    IMessageViewer MessageViewer { get; }
    IMotionControl MotionControl { get; }
    INameService NameService { get; }
    INavigationService NavigationService { get; }
    IPluginCommandProvider PluginCommandProvider { get; }
    IPluginPopupService PopupService { get; }
    IPriceService PriceService { get; }
    IProjectTree ProjectTree { get; }
    IReporting Reporting { get; }
    IResolver Resolver { get; }
    IPersistentStorage SessionStorage { get; }
    IPluginSignalRService SignalRService { get; }
    IStatistics Statistics { get; }
    IStatusCalculationService StatusCalculationService { get; }
    IPersistentStorageContainer StorageContainer { get; }
    ITechnicalDataProvider TechnicalDataProvider { get; }
    ITransactionNotification TransactionNotification { get; }
    ITranslatorFactory TranslatorFactory { get; }
    IUserSettings UserSettings { get; }
}

/// <summary>
///   The price of an article as the price service delivers it; PriceDateReceived is false when no price could be read.
/// </summary>
[PublicAPI]
public class PriceInformation
{
    public PriceInformation(Cyravex.Business.SelectionTool.Model.CommercialData commercialData, bool priceDateReceived)
    {
        PriceDateReceived = priceDateReceived && commercialData != null;
        Price = commercialData?.Price ?? 0;
        Currency = commercialData?.Currency ?? string.Empty;
    }

    public string Currency { get; }

    public double Price { get; }

    public bool PriceDateReceived { get; }
}
