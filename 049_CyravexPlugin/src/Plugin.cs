// ReSharper disable once CheckNamespace

using System.Globalization;

namespace Cyravex.Plugin;

[PublicAPI]
public enum AcceptanceLifetime {
    EveryTime,
    Structured,
    Session,
    Always,
    UntilNextStart = Session
}

[PublicAPI]
public enum ArticleDetailsFooterButton {
    None,
    Select,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    AddToBasket
}

internal enum AssertionConditionType {
    /// <summary>
    /// The explicit values fix each member's number regardless of its order.
    /// </summary>
    IS_TRUE = 0,
    IS_FALSE = 1,
    IS_NULL = 2,
    IS_NOT_NULL = 3
}

[Flags]
internal enum CollectionAccessType {
    None = 0,
    Read = 1,
    ModifyExistingContent = 2,
    /// <summary>
    /// UpdatedContent is 6, which is the ModifyExistingContent bit (2) plus the bit 4.
    /// </summary>
    UpdatedContent = 6
}

[PublicAPI]
public enum ConversionType {
    KnownToPluginNoActionNeeded,
    Delete,
    Replace,
    Unknown,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Active
}

[Flags, PublicAPI]
public enum CommandLocations {
    None        = 0,
    PortalView  = 1 << 0,
    ProjectView = 1 << 1,
    ProjectViewContextMenu = 1 << 2,
    /// <summary>
    /// All sets every bit up to int.MaxValue, so it also matches any flag added later.
    /// </summary>
    All         = int.MaxValue
}

[PublicAPI]
public enum ConnectionType {
    Composite,
    Shared,
    // Kinds the plugins pass to LogicalConnectTo (226 LogicalConnectionWrapper, SizerObjectManager).
    User,
    SoftConnect,
    // Kinds 016's network accessors pass on: a rack aggregated into a rack, and the default network connection
    // (through a compatible interface where there is one).
    RackInRack,
    AllocationIfPossible
}

public enum DisclaimerInfoType {
    Disclaimer,
    License
}

[PublicAPI]
public enum EquipmentIdentifierDisplayMode {
    None,
    LocationUnit,
    LocationUnitLabel,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    All,
    ManualInsertion,
    OnlyReadable
}

public enum GraphChangeReason {
    Undo,
    Redo,
    Change,
    FileOpen,
    FileNew,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    UserAction,

    // Members that the single-line diagram (092) uses; added after the existing ones.
    None,
    Restored
}

[PublicAPI]
public enum CalculationResultType {
    Ok,
    Info,
    Warning,
    Error,
    CalculationError,
    Inconclusive,
    Unknown,
    Pending,
    /// <summary>
    /// No result: the rule or check has nothing to report (the desktop plug-ins' rules and printing drop it).
    /// </summary>
    None = Pending + 1,
    /// <summary>
    /// The name the desktop plug-ins' rules give to <see cref="Ok"/>.
    /// </summary>
    Success = Ok,
    /// <summary>
    /// An error that the status display shows without drawing attention to it (016 StatusProcessor).
    /// </summary>
    UnobtrusiveError = None + 1
}

[PublicAPI]
public interface IApplicationSettings {
    TValue? GetValue<TValue>(string key);
}

[PublicAPI]
public enum Format {
    Docx,
    Pdf,
    Printer,
    Xps,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Csv,
    Html,
    Xlsx
}

[PublicAPI]
public enum BuiltInReportProvider {
    DeviceProperties,
    GroupProperties
}

[PublicAPI]
public interface IAccessoryConfigurator {
    IEnumerable<CatalogConfiguratorItem> GetItems();
}

[PublicAPI]
public interface IAccessor : IReadOnlyAccessor, IPropertyContainer, ILogicalConnectable {
    void SetName(string name);
}

public interface ICloudPluginReportingProvider {
    IReporting ReportingFor();
}

public interface ICatalogConfiguratorItem {
    /// <summary>
    /// Value is nullable, unlike its Min and Max bounds.
    /// </summary>
    public int Max { get; }
    
    public int Min { get; }
    
    public int? Value { get; set; }
    
    public bool IsEnabled { get; set; }
}

public interface IContextProvider {
    event EventHandler<Context.ContextChangedEventArgs> ContextChanged;
    
    void SetContextValue(Guid contextValue, object? newValue);
    
    void RemoveContextValue(Guid contextValue);
    
    object? GetContextValue(Guid contextValue);
}

[PublicAPI]
public interface IArticleContainer : IReadOnlyArticleContainer, IAccessor, INetworkConnectable {
    IArticle CreateArticle(string mlfb);
    
    /// <summary>
    /// count sets how many articles are created for the one mlfb.
    /// </summary>
    IEnumerable<IArticle> CreateArticles(string mlfb, int count);

    IArticleContainer CreateContainer(string containerType);
    
    IArticle CreateForeignArticle(string mlfb);
    
    /// <summary>
    ///     Disconnects the given article container from all connected devices.
    /// </summary>
    /// <param name="devices">List of devices.</param>
    void Disconnect(params IReadOnlyDevice[] devices);
    
    IEnumerable<IArticle> GetArticles();
    
    /// <returns>The article containers that are directly connected to this article container.</returns>
    IEnumerable<IArticleContainer> GetConnectedArticleContainers();

    /// <returns>The devices that are directly connected to this article container.</returns>
    IEnumerable<IDevice> GetConnectedDevices();
    
    IDevice GetDevice();

    IExtensibleGroup GetGroup();

    void Remove(params IReadOnlyArticle[] articles);

    /// <summary>
    /// new hides an inherited Connect with the same signature from the base interfaces.
    /// </summary>
    new void Connect(IReadOnlyDevice device);
    
    /// <summary>
    /// new hides an inherited Connect with the same signature from the base interfaces.
    /// </summary>
    new void Connect(IReadOnlyArticleContainer articleContainer);
}

[PublicAPI]
public interface ICatalogController {
    void Refresh();
}

[PublicAPI]
public interface ICatalogSelection {
    bool IsSelected(Catalog catalog);
}

[PublicAPI]
public interface ICatalogValueSetter {
    int? GetValue(Catalog catalog);
    int? GetMin(Catalog catalog);
    int? GetMax(Catalog catalog);
}

[PublicAPI]
public interface ICultureProvider {
    CultureInfo GetCurrentCulture();
}


/// <summary>
///     Interface for different device builders.
///     Allows to add articles and changing the device name.
///     Implemented differently for new device creation and
///     changing existing devices.
/// </summary>
public interface IDeviceBuilder {
    void ChangeName(string name);
    IArticle AddArticle(string mlfb);
    void AddAccessories(IArticle article, IEnumerable<string> accessoryMlfbs);
    void RemoveArticle(IArticle article);
}

public interface IDeviceBuilderFactory {
    IDeviceBuilder Create(DeviceType deviceType, string name, IGroup parent);
    IDeviceBuilder Modify(IDevice device);
}

public interface ICatalogValuesSetter {
    int? GetMax(IEnumerable<ICatalogConfiguratorItem> catalogs, ICatalogConfiguratorItem catalog);
}

/// <summary>
///     Allows to track changes.
/// </summary>
/// <remarks>
///     Changes are communicated to the registered listeners in background.
/// </remarks>
[PublicAPI]
public interface IChangeTracker {
    void InitializeWithProvidedListeners();

    void RegisterListener(IChangeTrackingListener listener);
    void UnregisterListener(IChangeTrackingListener listener);
}

/// <summary>
///     Allows to listen to changes.
/// </summary>
[PublicAPI]
public interface IChangeTrackingListener {
    void OnChange(GraphChangeSet changes);
}

[PublicAPI]
public interface ICatalogDataProvider {
    CatalogFolder GetCatalog(IReadOnlyDevice device);
}

[PublicAPI]
public interface ICatalogInfoService {
    Task<CatalogItemInformation> Create(string id, bool isArticle);
}

public interface IApplicationTextProvider {
    string Translate(string textId, CultureInfo culture);

    IReadOnlyDictionary<string, string> BulkTranslations(CultureInfo culture);
}

[PublicAPI]
public interface IDeviceDetails{
    string Mlfb { get; }
    EquipmentIdentifierDisplayMode EquipmentIdentifierDisplayMode { get; }
}
