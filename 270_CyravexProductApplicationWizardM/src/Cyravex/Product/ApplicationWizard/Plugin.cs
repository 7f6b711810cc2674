/*
 * Registers the application wizard with the plugin host. OnConfigured builds one
 * ConfiguratorModule and wraps it in an ApplicationWizardDeviceType. It wraps that device type in
 * an ApplicationWizardCatalogEntry and creates the ArticleData, keeping all of them in fields for
 * the Get methods to hand out. Catalog entries, program modules and article data are yielded only
 * while the ApplicationWizardPluginFeature mode equals EnabledMode. The device type is yielded in
 * any mode.
 */
using System.Globalization;
using Cyravex.ApplicationWizard.Data.EquipmentIdentifier;
using Cyravex.Base.Ui;
using Cyravex.Plugin;
using Cyravex.Product.ApplicationWizard.Data;
using Cyravex.Product.ApplicationWizard.Features;
using Cyravex.Product.ApplicationWizard.Modules.Configurator;

namespace Cyravex.Product.ApplicationWizard;

internal class ApplicationWizardCatalogEntry : PluginCatalogEntry
{
    public override object Graphic { get; } = "..\\..\\Graphics\\Icon\\5857_TIAP_Product_produkte.jpg";

    public override object Thumbnail { get; } = "..\\..\\Graphics\\Icon\\5857_TIAP_Product_produkte.jpg";

    public ApplicationWizardCatalogEntry(PluginDeviceType applicationWizard)
        : base(CatalogEntry.TopItemRoot, 0)
    {
        _applicationWizard = applicationWizard;
    }

    /// <summary>
    /// Runs as the command's delegate, with the group from OnSelected arriving as p, so p must be
    /// an IReadOnlyGroup. It adds one device of the wizard type, with the fixed name shown, to that
    /// group.
    /// </summary>
    private void Create(IGraph graph, object p)
    {
        graph.GetWriter((IReadOnlyGroup)p)
            .CreateDevice(_applicationWizard, "=Application Wizard=");
    }

    public override string GetText(CultureInfo culture)
        => _applicationWizard.GetText(culture);

    public override void OnSelected(IReadOnlyGroup group)
    {
        new PluginDelegateCommand(Create).Execute(group);
    }

    private readonly PluginDeviceType _applicationWizard;
}

internal class ApplicationWizardDeviceType : PluginDeviceType
{
    protected override Guid PluginDeviceTypeId { get; } =
        new("414C9126-A969-4C9B-B01A-4CDBC146CD3F");

    /// <summary>
    /// The module passed here is the only one ProgramModules yields.
    /// </summary>
    public ApplicationWizardDeviceType(ProgramModule configurator) : base()
    {
        _configurator = configurator;
    }

    public override PluginDeviceFactory? CreateDeviceFactory() => null;

    public override IElectricalDataProvider? ElectricalDataProvider(IServiceContainer services) => null;

    public override string GetShortText(CultureInfo culture) => GetText(culture);

    public override string GetText(CultureInfo culture)
        => new ProgramText("ApplicationWizard.DeviceType.Text").Text;

    public override object Graphic { get; }

    /// <summary>
    /// Yields the single module given to the constructor, so every device of this type lists
    /// exactly that module.
    /// </summary>
    public override IEnumerable<ProgramModule> ProgramModules
    {
        get
        {
            yield return _configurator;
        }
    }


    public override object Thumbnail { get; }

    private readonly ProgramModule _configurator;
}

public class Plugin : TstPlugin
{
    private IServiceContainer? _services;
    private ConfiguratorModule? _configuratorModule;
    private PluginDeviceType? _applicationWizard;
    private ApplicationWizardCatalogEntry? _applicationWizardCatalogEntry;
    private ArticleData? _articleData;

    /// <summary>
    /// As an iterator, this reads the feature mode each time the result is enumerated rather than
    /// when the method is called. Before OnConfigured has run, it yields nothing.
    /// </summary>
    public override IEnumerable<PluginArticleDataProvider> GetArticleDataProviders()
    {
        if (_services is null || _articleData is null)
        {
            yield break;
        }

        var featureMode = _services.Features.GetMode(ApplicationWizardPluginFeature.Instance);

        if (featureMode != ApplicationWizardPluginFeature.EnabledMode)
        {
            yield break;
        }

        if (_articleData is not null)
        {
            yield return _articleData;
        }
    }

    /// <summary>
    /// Unlike GetArticleDataProviders, this relies on the null-forgiving operator, so OnConfigured
    /// must have run before the result is enumerated. The feature mode is re-read on every
    /// enumeration.
    /// </summary>
    public override IEnumerable<PluginCatalogEntry> GetCatalogEntries()
    {
        var featureMode = _services!.Features.GetMode(ApplicationWizardPluginFeature.Instance);

        if (featureMode == ApplicationWizardPluginFeature.EnabledMode)
        {
            yield return _applicationWizardCatalogEntry!;
        }
    }

    /// <summary>
    /// Returned whatever the feature mode is; before OnConfigured it yields null.
    /// </summary>
    public override IEnumerable<PluginDeviceType> GetDeviceTypes()
    {
        yield return _applicationWizard!;
    }

    public override IEnumerable<PluginModule> GetProgramModules()
    {
        var featureMode = _services!.Features.GetMode(ApplicationWizardPluginFeature.Instance);
        if (featureMode == ApplicationWizardPluginFeature.EnabledMode)
        {
            yield return _configuratorModule!;
        }
    }

    [Obsolete("Use overload with platformServices")]
    public override void OnConfigured(IResolver resolver, IServiceContainer services)
    {
        // The build order follows the dependencies: the device type takes the module, and the
        // catalog entry takes the device type.
        _services = services;
        _configuratorModule = new ConfiguratorModule(
            services.TranslatorFactory,
            services.Resolver,
            services.NavigationService
        );
        _applicationWizard = new ApplicationWizardDeviceType(_configuratorModule);
        _applicationWizardCatalogEntry = new ApplicationWizardCatalogEntry(_applicationWizard);
        _articleData = new ArticleData();
    }

    public override Guid Id { get; } = new("C1D73B43-AA7C-4433-9E10-DBDFA292D81D");
}
