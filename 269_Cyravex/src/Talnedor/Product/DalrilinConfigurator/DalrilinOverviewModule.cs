/*
 * Builds the DALRILIN overview page and registers it as a Prism module. Initialize creates the
 * overview MasterViewModel, publishes a ModuleExistsTechMessage and registers the module on the
 * application state machine. Each Refresh first records a statistics event for the overview
 * selection and then refreshes the view model. Reset goes straight to the view model. IsEnabled
 * relies on a product definition graph that is looked up from the service locator when first
 * needed and then cached.
 */
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Messages;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.DalrilinConfigurator.Overview2.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator;

/// <summary>
/// Prism module listing the selected main modules and accessories of a DALRILIN device. It is enabled
/// under the same conditions as the configurator module.
/// </summary>
public class DalrilinOverviewModule(
    ITextAppComponent translationManager,
    IMessenger messenger,
    IConfigurationWizardService configurationWizardService,
    IUserSelectionService userSelectionService,
    IChangeTrackingService changeTrackingService,
    IProductService productService,
    IDevicePersistence devicePersistence,
    IFilterValueSerializer serializer,
    IXmlResourceService xmlResourceService,
    IFeatureService featureService,
    IDialogService dialogService,
    IPopupService popupService,
    IStatisticsService statisticsService
) : IModule, IModuleInfo
{
    private readonly IChangeTrackingService _changeTrackingService = changeTrackingService;
    private readonly IConfigurationWizardService _configurationWizardService = configurationWizardService;
    private readonly IMessenger _messenger = messenger;
    private readonly IDevicePersistence _devicePersistence = devicePersistence;
    private readonly IFilterValueSerializer _serializer = serializer;
    private readonly IXmlResourceService _xmlResourceService = xmlResourceService;
    private readonly IProductService _productService = productService;
    private readonly ITextAppComponent _translationManager = translationManager;
    private readonly IUserSelectionService _userSelectionService = userSelectionService;
    /// <summary>
    /// Holds the cached graph; it stays null until DefinitionGraph is first read.
    /// </summary>
    private IProductDefinitionGraph? _productDefinitionGraph;
    private readonly IFeatureService _featureService = featureService;
    private readonly IDialogService _dialogService = dialogService;
    private readonly IPopupService _popupService = popupService;
    private readonly IStatisticsService _statisticsService = statisticsService;

    /// <summary>
    /// ??= stores the result only while the field is null, so a lookup that returned null is
    /// retried on the next access.
    /// </summary>
    private IProductDefinitionGraph DefinitionGraph =>
        _productDefinitionGraph ??= ServiceLocation.ServiceLocator.Current.TryGetInstance<IProductDefinitionGraph>()!;

    public bool CanLeaveModule => true;

    public string CannotLeaveModuleMessage => string.Empty;

    public bool IsEnabled
    {
        get
        {
            // For example, a DALRILIN product definition with no selected product type gives
            // false, and so does a missing product definition.
            var productDefinition = DefinitionGraph?.GetProductDefinition();
            return productDefinition is not null && productDefinition.ProductFamily == ProductFamilies.Dalrilin && DefinitionGraph.GetSelectedProductType() is not null;
        }
    }

    /// <summary>
    /// Used as the text key for Name and as the module name id of the view model.
    /// </summary>
    public string ModuleId => "DalrilinOverview";

    public string Name => _translationManager.GetText(ModuleId);

    /// <summary>
    /// Sort 16 orders this page right after the configurator at 15.
    /// </summary>
    public int Sort => 16;

    public IViewModelBase? ViewModel { get; private set; }

    public void Initialize()
    {
        // The module id is passed after the feature service here, not first as in the configurator
        // module.
        ViewModel = new MasterViewModel(
            _userSelectionService,
            _devicePersistence,
            _serializer,
            _productService,
            _xmlResourceService,
            _changeTrackingService,
            _featureService,
            ModuleId,
            _dialogService,
            _popupService
        );

        _messenger.Publish(new ModuleExistsTechMessage(this, this));
        _configurationWizardService.RegistOnApplicationStateMachine(this);
    }

    public void Refresh()
    {
        // Recorded on every refresh, including those forwarded from Refresh(object), with null as
        // the second argument and without waiting for the returned result.
        _statisticsService.RecordAsync(StatisticsEventIds.CloudCommandOverviewDalrilinSelected, null);

        // Before Initialize, ViewModel is null, so only the statistic is recorded.
        ViewModel?.Refresh();
    }

    public void Refresh(object? updateObject) => Refresh();

    /// <summary>
    /// The argument is ignored; nothing happens before Initialize has created the view model.
    /// </summary>
    public void Reset(object? resettable) => ViewModel?.Reset();
}
