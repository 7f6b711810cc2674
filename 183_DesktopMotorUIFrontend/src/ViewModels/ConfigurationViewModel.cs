/*
 * Builds the motor configuration screen from four child view models (product articles, sum state,
 * details and options) and passes its own lifecycle on to them. The constructor only stores the
 * injected services, factories, controllers and logger. Initialize then creates every child and
 * its controllers from that shared axis, change observer and globalization, and initializes them.
 * The sum state child gets reset and repair commands that forward to the options child's commands,
 * which ties those two together. Deinitialize walks the same four fields and expects Initialize to
 * have run first.
 */
#region namespace

using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Controller = Desktop.Motor.UI.Backend;

#endregion

namespace Desktop.Motor.UI.Frontend.ViewModels;

/// <summary>
/// The configuration view model.
/// </summary>
public class ConfigurationViewModel
    : NavigatableViewModelBase
{
    #region private fields

    /// <summary>
    /// These backing fields stay null until Initialize assigns them through the matching
    /// properties. Deinitialize reads them directly.
    /// </summary>
    private SumStateConfigViewModel _sumStateConfigViewModel;
    private ProductArticlesViewModel _productArticlesViewModel;
    private DetailsViewModel _detailsViewModel;
    private OptionsViewModel _optionsViewModel;
    /// <summary>
    /// The popup service is shared. Initialize hands it to both the details and the options child
    /// view models.
    /// </summary>
    private readonly ISizerPluginPopUpService _popupService;
    /// <summary>
    /// This class never calls the configuration, motor-detail, developer-detail and default-factor
    /// services itself. The three configuration services go to the options child and the other
    /// three go to the details child.
    /// </summary>
    private readonly IServiceBase<
        GetConfigurationInput,
        GetConfigurationResult>
        _getConfiguration;

    private readonly IServiceBase<
        ChangeConfigurationInput,
        ChangeConfigurationResult>
        _changeConfiguration;

    private readonly IServiceBase<
        StartConfigurationInput,
        StartConfigurationResult>
        _startConfiguration;

    private readonly IServiceBase<
        GetMotorDetailsInput,
        GetMotorDetailsResult>
        _getMotorDetails;

    private readonly IServiceBase<
        DEV_GetDetails4DeveloperInput,
        DEV_GetDetails4DeveloperResult>
        _getDetails4Developer;

    private readonly IServiceBase<
        GetDefaultFactorsForSimpleSelectionInput,
        GetDefaultFactorsForSimpleSelectionResult>
        _getDefaultFactorsForSimpleSelection;

    /// <summary>
    /// Besides being handed to children, globalization supplies the current culture. Initialize
    /// reads it once when it builds the two options controller strategies.
    /// </summary>
    private readonly ISizerGlobalization _globalization;

    /// <summary>
    /// The axis reaches the base class, every child view model and every controller built here. The
    /// change observer reaches all of them except the reset-options strategy.
    /// </summary>
    private readonly IAxis _axis;
    private readonly IChangeObserver _changeObserver;
    /// <summary>
    /// The availability checker and help data factories feed only the options child. The results,
    /// load-data and mechanical system factories feed only the details child.
    /// </summary>
    private readonly IOpDataAvailabilityCheckerFactory _opDataAvailabilityCheckerFactory;
    private readonly IConfigHelpDataFactory _configurationHelpFactory;
    private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
    private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
    private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
    /// <summary>
    /// The datasheet link is used only by the product articles child. The ramp-up controller goes
    /// only to the details child.
    /// </summary>
    private readonly IDownloadableDatasheet _downLoadableDataSheetLink;
    private readonly IRampUpController _rampUpController;
    /// <summary>
    /// The config input builder factory is used twice: by the options child and by the
    /// reset-options strategy created for it. The auxiliary interfaces factory goes only to the
    /// details child.
    /// </summary>
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
    /// <summary>
    /// The feature toggle state is forwarded only to the details child.
    /// </summary>
    private readonly IFeatureToggleState _featureToggleState;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationViewModel"/> class.
    /// </summary>
    /// <param name="popupService">The service.</param>
    /// <param name="getConfiguration">The get configuration.</param>
    /// <param name="changeConfiguration">The change configuration.</param>
    /// <param name="startConfiguration">The start configuration.</param>
    /// <param name="getMotorDetails">The get motor details.</param>
    /// <param name="getDetails4DeveloperService">The get details4 developer service.</param>
    /// <param name="getDefaultFactorsForSimpleSelection">The get default factors for simple selection.</param>
    /// <param name="axis">The axis.</param>
    /// <param name="changeObserver">The change observer.</param>
    /// <param name="globalization">The globalization.</param>
    /// <param name="sizerNavigator">The sizer navigator.</param>
    /// <param name="currentModuleId">The current module id.</param>
    /// <param name="opDataAvailabilityCheckerFactory">The op data availability checker factory.</param>
    /// <param name="configurationHelpFactory">The configuration help factory.</param>
    /// <param name="configResultsProviderFactory">The config results provider factory.</param>
    /// <param name="loadDataProviderFactory">The load data provider factory.</param>
    /// <param name="mechanicalSystemDataFactory">The mechanical system data factory.</param>
    /// <param name="downLoadableDataSheetLink">The down loadable data.</param>
    /// <param name="rampUpController">The ramp up controller.</param>
    /// <param name="configInputBuilderFactory">The configuration input builder factory.</param>
    /// <param name="auxiliaryInterfacesFactory">The factory for all auxiliary interfaces.</param>
    /// <param name="featureToggleState">The feature toggle state.</param>
    public ConfigurationViewModel(
            ISizerPluginPopUpService popupService, 
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration, 
            IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfiguration, 
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration, 
            IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails, 
            IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService, 
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection, 
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerGlobalization globalization, 
            ISizerNavigator sizerNavigator, 
            SizerModule currentModuleId, 
            IOpDataAvailabilityCheckerFactory opDataAvailabilityCheckerFactory,
            IConfigHelpDataFactory configurationHelpFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            IDownloadableDatasheet downLoadableDataSheetLink,
            IRampUpController rampUpController,
            IFeatureToggleState featureToggleState,
            IRepairConfigController repairConfigController,
            IConfigInputBuilderFactory configInputBuilderFactory,
            Siemens.Sizer.Logging.Interfaces.ISizerLogger logger,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        : base(axis, sizerNavigator, currentModuleId)
    {
        // The repair controller is kept in a public get-only property, so it is fixed for the
        // instance's lifetime. Initialize also hands this same instance to the options child.
        RepairConfigController = repairConfigController;

        // Only the axis is both passed to the base constructor and kept locally. The navigator and
        // module id go solely to the base class.
        _axis = axis;
        _changeObserver = changeObserver;

        _popupService = popupService;
        _getConfiguration = getConfiguration;
        _changeConfiguration = changeConfiguration;
        _startConfiguration = startConfiguration;
        _getMotorDetails = getMotorDetails;
        _getDetails4Developer = getDetails4DeveloperService;
        _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;

        _globalization = globalization;

        _opDataAvailabilityCheckerFactory = opDataAvailabilityCheckerFactory;
        _configurationHelpFactory = configurationHelpFactory;
        _configResultsProviderFactory = configResultsProviderFactory;
        _loadDataProviderFactory = loadDataProviderFactory;
        _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
        _downLoadableDataSheetLink = downLoadableDataSheetLink;
        _rampUpController = rampUpController;
        _configInputBuilderFactory = configInputBuilderFactory;
        _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        _featureToggleState = featureToggleState;

        // The logger is private and is never written to here. Initialize forwards it to the
        // details and options children.
        Logger = logger;
    }

    /// <summary>Gets the RepairConfigController.</summary>
    /// <value>The RepairConfigController.</value>
    public IRepairConfigController RepairConfigController { get; }
    private Siemens.Sizer.Logging.Interfaces.ISizerLogger Logger { get; }

    #endregion

    /// <summary>
    /// Gets or sets the SUM state configuration view model.
    /// </summary>
    public SumStateConfigViewModel SumStateConfigViewModel
    {
        get
        {
            return _sumStateConfigViewModel;
        }

        set
        {
            // Assignment goes through the base class's SetProperty rather than the field, so
            // replacing the child keeps bound views in step.
            SetProperty(ref _sumStateConfigViewModel, value);
        }
    }

    /// <summary>
    /// Gets or sets the product articles configuration view model.
    /// </summary>
    public ProductArticlesViewModel ProductArticlesViewModel
    {
        get
        {
            return _productArticlesViewModel;
        }

        set
        {
            // Initialize replaces this child with a new instance on each call, and it does so
            // through this setter.
            SetProperty(ref _productArticlesViewModel, value);
        }
    }

    /// <summary>
    /// Gets or sets the DetailsView
    /// </summary>
    public DetailsViewModel DetailsViewModel
    {
        get
        {
            return _detailsViewModel;
        }

        set
        {
            // Set only by Initialize. Deinitialize later reads the backing field directly instead
            // of this property.
            SetProperty(ref _detailsViewModel, value);
        }
    }

    /// <summary>
    /// Gets or sets the Options
    /// </summary>
    public OptionsViewModel OptionsViewModel
    {
        get
        {
            return _optionsViewModel;
        }

        set
        {
            // The sum state commands read this property each time they run. Whatever instance it
            // holds at that moment receives the reset and repair calls.
            SetProperty(ref _optionsViewModel, value);
        }
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public override void Initialize()
    {
        // Each call to Initialize builds a new product articles controller on the shared axis and
        // change observer, so state lives in those shared objects rather than in the controller.
        ProductArticlesViewModel = new ProductArticlesViewModel(
            _globalization,
            new Controller.ProductArticlesController(_axis, _changeObserver),
            _downLoadableDataSheetLink);

        // The boolean constants are passed exactly as written. Their meaning is defined by the
        // DetailsViewModel constructor, so reorder them only against its parameter list.
        DetailsViewModel = new DetailsViewModel(
            _popupService,
            _getMotorDetails,
            _getDetails4Developer,
            _getDefaultFactorsForSimpleSelection,
            _axis,
            _changeObserver,
            true, 
            true,
            true,
            _globalization,
            true,
            _configResultsProviderFactory,
            _loadDataProviderFactory,
            _mechanicalSystemDataFactory,
            _rampUpController,
            _featureToggleState,
            Logger,
            _auxiliaryInterfacesFactory);

        // Both controller strategies receive the culture that is current at this call. A later
        // culture switch does not reach them until Initialize builds new ones.
        OptionsViewModel = new OptionsViewModel(
            _startConfiguration,
            _getConfiguration,
            _changeConfiguration,
            _popupService,
            new Controller.ChangeConfigurationControllerStrategy(_axis, _changeObserver, _globalization.GetCurrentCulture()),
            new Controller.ResetOptionsControllerStrategy(_axis, _configInputBuilderFactory, _globalization.GetCurrentCulture()),
            _opDataAvailabilityCheckerFactory,
            _configurationHelpFactory,
            _axis,
            _changeObserver,
            _globalization,
            RepairConfigController,
            _configInputBuilderFactory,
            Logger);

        // The lambdas look up this.OptionsViewModel when executed, not when created. They pass
        // that options instance as the command parameter to both Execute and CanExecute, so
        // enablement in the sum state view mirrors the options commands.
        SumStateConfigViewModel = new SumStateConfigViewModel(
            _globalization,
            new Controller.SumStateController(_axis, _changeObserver),
            new DelegateCommand(() => this.OptionsViewModel.ResetCommand.Execute(this.OptionsViewModel), () => this.OptionsViewModel.ResetCommand.CanExecute(this.OptionsViewModel)),
            new DelegateCommand(() => this.OptionsViewModel.RepairCommand.Execute(this.OptionsViewModel), () => this.OptionsViewModel.RepairCommand.CanExecute(this.OptionsViewModel)));

        // Initialization starts only after all four children are constructed and assigned, so the
        // forwarded commands already find OptionsViewModel set. The order is product articles, sum
        // state, details, options.
        _productArticlesViewModel.Initialize();
        _sumStateConfigViewModel.Initialize();
        _detailsViewModel.Initialize();
        _optionsViewModel.Initialize();
    }

    /// <summary>
    /// Deinitializes this instance.
    /// </summary>
    public override void Deinitialize()
    {
        // Teardown uses the same order as Initialize, not the reverse. It also depends on every
        // backing field having been set by a prior Initialize.
        _productArticlesViewModel.Deinitialize();
        _sumStateConfigViewModel.Deinitialize();
        _detailsViewModel.Deinitialize();
        _optionsViewModel.Deinitialize();
    }
}
