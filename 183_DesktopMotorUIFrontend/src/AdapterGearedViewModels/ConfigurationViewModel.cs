/*
 * Builds and tears down the configuration screen for adapter geared motors by putting together
 * four child view models: product articles, motor details, options and a sum state. The
 * constructor only stores the injected services, factories, flags and logger. Initialize then
 * builds each child with the shared axis and change observer, and calls each child's own
 * Initialize. The sum state child gets reset and repair commands that forward to the options
 * child. The child properties stay null until Initialize runs, and Deinitialize copes with that
 * case.
 */
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Frontend.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViewModels;

/// <summary>
/// The base constructor receives the axis, the navigator and SizerModule.MotorConfigure, which ties
/// this view model to the motor configure module.
/// </summary>
public sealed class ConfigurationViewModel : NavigatableViewModelBase
{
    /* Fields */

    private SumStateViewModel _sumStateViewModel;

    /// <summary>
    /// Like the other child view model fields, this is null until Initialize assigns it through its
    /// property.
    /// </summary>
    private ProductArticlesViewModel _productArticlesViewModel;

    private AdapterGearedDetailsViewModel _detailsViewModel;

    private OptionsViewModel _optionsViewModel;

    /// <summary>
    /// The injected services from here down are not used directly by this class; Initialize hands
    /// them on to the child view models it builds.
    /// </summary>
    private readonly ISizerPluginPopUpService _popupService;

    private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
    private readonly IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> _changeConfiguration;
    private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
    private readonly IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> _getAdapterGearedMotorDetails;

    private readonly IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> _getDetails4Developer;

    private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
    private readonly ISizerGlobalization _globalization;

    private readonly IOpDataAvailabilityCheckerFactory _opDataAvailabilityCheckerFactory;

    private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;

    private readonly IConfigHelpDataFactory _configurationHelpFactory;

    private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;

    private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

    private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;

    /// <summary>
    /// Forwarded unchanged to AdapterGearedDetailsViewModel in Initialize.
    /// </summary>
    private readonly bool _isEnableBearingLifetime;

    private readonly IDownloadableDatasheet _downLoadableDataSheetLink;
    private readonly IAxis _axis;
    private readonly IChangeObserver _changeObserver;
    private readonly IRampUpController _rampUpController;
    private readonly IFeatureToggleState _featureToggleState;

    /* Properties */

    public IRepairConfigController RepairConfigController { get; }

    /// <summary>
    /// Each child view model property sets its value through SetProperty with nameof, so the
    /// notified name always matches the property.
    /// </summary>
    public SumStateViewModel SumStateViewModel
    {
        get
        {
            return _sumStateViewModel;
        }
        set
        {
            SetProperty(ref _sumStateViewModel, value, nameof(SumStateViewModel));
        }
    }

    public ProductArticlesViewModel ProductArticlesViewModel
    {
        get
        {
            return _productArticlesViewModel;
        }
        set
        {
            SetProperty(ref _productArticlesViewModel, value, nameof(ProductArticlesViewModel));
        }
    }

    public AdapterGearedDetailsViewModel DetailsViewModel
    {
        get
        {
            return _detailsViewModel;
        }
        set
        {
            SetProperty(ref _detailsViewModel, value, nameof(DetailsViewModel));
        }
    }

    public OptionsViewModel OptionsViewModel
    {
        get
        {
            return _optionsViewModel;
        }
        set
        {
            SetProperty(ref _optionsViewModel, value, nameof(OptionsViewModel));
        }
    }

    /// <summary>
    /// Passed to both the details and the options child view models.
    /// </summary>
    private ISizerLogger Logger { get; }

    /* Constructors */
    public ConfigurationViewModel(ISizerPluginPopUpService popupService, IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration, IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfiguration, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration, IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getAdapterGearedMotorDetails, IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService, IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection, IAxis axis, IChangeObserver changeObserver, ISizerGlobalization globalization, ISizerNavigator sizerNavigator, IOpDataAvailabilityCheckerFactory opDataAvailabilityCheckerFactory, IConfigurationResultsProviderFactory configResultsProviderFactory, IConfigHelpDataFactory configurationHelpFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory, IMechanicalSystemDataFactory mechanicalSystemDataFactory, bool isEnabledBearingLifetime , IDownloadableDatasheet downLoadableDataSheetLink, IRampUpController rampUpController, IFeatureToggleState featureToggleState, IRepairConfigController repairConfigController, IConfigInputBuilderFactory configInputBuilderFactory, ISizerLogger logger) : base(axis, sizerNavigator, SizerModule.MotorConfigure)
    {
        RepairConfigController = repairConfigController;
        // Only this factory goes through the guard clause, with nameof supplying the parameter
        // name; the other arguments are stored as given.
        Precondition.IsNotNull(opDataAvailabilityCheckerFactory, nameof(opDataAvailabilityCheckerFactory));
        _axis = axis;
        _changeObserver = changeObserver;

        _popupService = popupService;
        _getConfiguration = getConfiguration;
        _changeConfiguration = changeConfiguration;
        _startConfiguration = startConfiguration;
        _getAdapterGearedMotorDetails = getAdapterGearedMotorDetails;
        _getDetails4Developer = getDetails4DeveloperService;
        _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;

        _globalization = globalization;

        _opDataAvailabilityCheckerFactory = opDataAvailabilityCheckerFactory;

        _configResultsProviderFactory = configResultsProviderFactory;

        _configurationHelpFactory = configurationHelpFactory;

        _isEnableBearingLifetime = isEnabledBearingLifetime;
        _downLoadableDataSheetLink = downLoadableDataSheetLink;
        
        _loadDataProviderFactory = loadDataProviderFactory;
        _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
        _configInputBuilderFactory = configInputBuilderFactory;

        _rampUpController = rampUpController;

        _featureToggleState = featureToggleState;

        Logger = logger;
    }

    /* Methods */

    public override void Initialize()
    {
        // A new ProductArticlesController is built on every Initialize, bound to the same axis and
        // change observer as the other children.
        ProductArticlesViewModel = new ProductArticlesViewModel(_globalization, new ProductArticlesController(_axis, _changeObserver), _downLoadableDataSheetLink);
        // The literal true arguments are fixed for this screen; the details child also receives
        // the bearing lifetime flag, ramp-up controller and feature toggle state taken in by the
        // constructor.
        DetailsViewModel = new AdapterGearedDetailsViewModel(_popupService, _getAdapterGearedMotorDetails, _getDetails4Developer, _getDefaultFactorsForSimpleSelection, _axis, _changeObserver, true, true, true, _globalization, true, _configResultsProviderFactory, _loadDataProviderFactory, _auxiliaryInterfacesFactory, _mechanicalSystemDataFactory, _isEnableBearingLifetime, _rampUpController, _featureToggleState, Logger);
        // The change and reset strategies each get the culture that GetCurrentCulture returns at
        // the moment Initialize runs, read once per strategy.
        OptionsViewModel = new OptionsViewModel(_startConfiguration, _getConfiguration, _changeConfiguration, _popupService, new Desktop.Motor.UI.Backend.ChangeConfigurationControllerStrategy(_axis, _changeObserver, _globalization.GetCurrentCulture()), new Desktop.Motor.UI.Backend.ResetOptionsControllerStrategy(_axis, _configInputBuilderFactory, _globalization.GetCurrentCulture()), _opDataAvailabilityCheckerFactory, _configurationHelpFactory, _axis, _changeObserver, _globalization, RepairConfigController, _configInputBuilderFactory, Logger);
        // The property is typed SumStateViewModel but holds a SumStateConfigViewModel. Its two
        // DelegateCommands forward both Execute and CanExecute to the options child's ResetCommand
        // and RepairCommand, passing that options view model as the parameter. The lambdas read
        // the OptionsViewModel property only when they are invoked, so they follow whichever
        // options view model is current at that moment.
        SumStateViewModel = new SumStateConfigViewModel(_globalization, new SumStateController(_axis, _changeObserver),
            new DelegateCommand(delegate { OptionsViewModel.ResetCommand.Execute(OptionsViewModel); }, delegate { return OptionsViewModel.ResetCommand.CanExecute(OptionsViewModel); }),
            new DelegateCommand(delegate { OptionsViewModel.RepairCommand.Execute(OptionsViewModel); }, delegate { return OptionsViewModel.RepairCommand.CanExecute(OptionsViewModel); }));
        // All four children are built before any of them is initialized, so the sum state commands
        // can already reach the options view model while the options view model has not yet run
        // its own Initialize. Children are initialized in this order: product articles, sum state,
        // details, options.
        _productArticlesViewModel.Initialize();
        _sumStateViewModel.Initialize();
        _detailsViewModel.Initialize();
        _optionsViewModel.Initialize();
    }

    /// <summary>
    /// The null-conditional calls make this a no-op before Initialize has run. The fields are not
    /// cleared here, so a later Initialize replaces each child with a fresh instance.
    /// </summary>
    public override void Deinitialize()
    {
        _productArticlesViewModel?.Deinitialize();
        _sumStateViewModel?.Deinitialize();
        _detailsViewModel?.Deinitialize();
        _optionsViewModel?.Deinitialize();
    }
}
