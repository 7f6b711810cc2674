/*
 * Registers the DALRILIN configurator page as a Prism module and decides when that page is
 * offered. Initialize builds the configurator MasterViewModel from the injected services,
 * publishes a ModuleExistsTechMessage, registers the module on the application state machine and
 * adds two graph repair migrations. IsEnabled reads the product definition graph, which is fetched
 * from the service locator on first use and then cached. Refresh passes
 * ExternalDalrilinDataWrapper to the view model before refreshing it. Refresh and Reset need
 * Initialize to have run, because ViewModel stays null until then.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Messages;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels;
using Cyravex.Talnedor.Product.DalrilinConfigurator.Migration;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator;

/// <summary>
/// Most injected services are kept only so that Initialize can pass them to the MasterViewModel.
/// The module itself calls only the text component, the messenger, the wizard service and the
/// repair service.
/// </summary>
public class DalrilinConfiguratorModule(
    ITextAppComponent translationManager,
    IMessenger messenger,
    IConfigurationWizardService configurationWizardService,
    ILocaleAppComponent localeAppComponent,
    IUserSelectionService userSelectionService,
    IChangeTrackingService changeTrackingService,
    IProductService productService,
    IPopupService popupService,
    IFilterValueSerializer serializer,
    IXmlResourceService xmlResourceService,
    IDevicePersistence persistence,
    IFeatureService featureService,
    ISolutionGraphRepairService graphRepairService,
    IDialogService dialogService,
    ICommercialService commercialService,
    ITechnicalCompareService technicalCompareService
) : IModule, IModuleInfo
{
    private readonly IChangeTrackingService _changeTrackingService = changeTrackingService;
    private readonly IConfigurationWizardService _configurationWizardService = configurationWizardService;
    private readonly IDialogService _dialogService = dialogService;
    private readonly ICommercialService _commercialService = commercialService;
    private readonly ITechnicalCompareService _technicalCompareService = technicalCompareService;
    private readonly IFeatureService _featureService = featureService;
    private readonly ISolutionGraphRepairService _graphRepairService = graphRepairService;
    private readonly ILocaleAppComponent _localeAppComponent = localeAppComponent;
    private readonly IMessenger _messenger = messenger;
    private readonly IDevicePersistence _persistence = persistence;
    private readonly IPopupService _popupService = popupService;
    private readonly IProductService _productService = productService;
    private readonly IFilterValueSerializer _serializer = serializer;
    private readonly ITextAppComponent _translationManager = translationManager;
    private readonly IUserSelectionService _userSelectionService = userSelectionService;
    private readonly IXmlResourceService _xmlResourceService = xmlResourceService;
    /// <summary>
    /// Holds the cached graph; it stays null until DefinitionGraph is first read.
    /// </summary>
    private IProductDefinitionGraph? _productDefinitionGraph;

    /// <summary>
    /// The ??= operator assigns only while the field is null, so a lookup that returns null is
    /// tried again on the next read.
    /// </summary>
    private IProductDefinitionGraph DefinitionGraph =>
        _productDefinitionGraph ??= ServiceLocation.ServiceLocator.Current.TryGetInstance<IProductDefinitionGraph>()!;

    /// <summary>
    /// The module never sets this itself; if it is still null when Refresh runs, null is handed to
    /// the view model.
    /// </summary>
    public IDalrilinDataWrapper ExternalDalrilinDataWrapper { get; set; }

    public void Initialize()
    {
        // The module id is the first argument, so the view model uses the same id that serves as
        // the text key for Name.
        ViewModel = new MasterViewModel(
            ModuleId,
            _userSelectionService,
            _xmlResourceService,
            _persistence,
            _serializer,
            _productService,
            _changeTrackingService,
            _popupService,
            _messenger,
            _localeAppComponent,
            _featureService,
            _dialogService,
            _commercialService,
            _technicalCompareService
        );

        // The module passes itself as both arguments of the message, then registers itself with
        // the state machine.
        _messenger.Publish(new ModuleExistsTechMessage(this, this));
        _configurationWizardService.RegistOnApplicationStateMachine(this);

        // Both migrations are registered on each call to Initialize, defaults first and then the
        // connection type enum.
        _graphRepairService.Regist(new MigrateCpdDefaults2To3());
        _graphRepairService.Regist(new MigrateCpdConnectionTypeEnum());
    }

    /// <summary>
    /// Leaving the page is always allowed, and the matching message is empty.
    /// </summary>
    public bool CanLeaveModule => true;

    public string CannotLeaveModuleMessage => string.Empty;

    public bool IsEnabled
    {
        get
        {
            var productDefinition = DefinitionGraph?.GetProductDefinition();
            // True only for a DALRILIN product definition that also has a selected product type.
            // DefinitionGraph is checked for null before the first call but not before the second.
            return productDefinition is not null && productDefinition.ProductFamily == ProductFamilies.Dalrilin && DefinitionGraph.GetSelectedProductType() is not null;
        }
    }

    /// <summary>
    /// Serves as the text key for Name and as the view model's first constructor argument.
    /// </summary>
    public string ModuleId => "DalrilinConfigurator";

    public string Name => _translationManager.GetText(ModuleId);

    /// <summary>
    /// Position 15, just before the overview module at 16.
    /// </summary>
    public int Sort => 15;

    public IViewModelBase? ViewModel { get; private set; }

    public void Refresh()
    {
        // The wrapper is pushed on every refresh, so a value assigned to ExternalDalrilinDataWrapper
        // after the last refresh does not reach the view model until the next one.
        if (ViewModel is MasterViewModel masterViewModel)
        {
            masterViewModel.ExternalDalrilinDataWrapper = ExternalDalrilinDataWrapper;
        }

        // The null-forgiving operator assumes Initialize has already set ViewModel.
        ViewModel!.Refresh();
    }

    /// <summary>
    /// The update object is ignored, so this overload behaves exactly like the parameterless
    /// Refresh, including the wrapper hand-off.
    /// </summary>
    public void Refresh(object? updateObject) => Refresh();

    /// <summary>
    /// The argument is ignored and the view model resets itself; like Refresh, this needs
    /// Initialize to have run.
    /// </summary>
    public void Reset(object? resettable) => ViewModel!.Reset();
}
