/*
 * Builds the configuration page for a geared motor axis out of four child view models: product
 * articles, geared details, options and a summary state. The constructor only stores the injected
 * services and factories. Initialize creates the children, hands each the same axis and change
 * observer, and then initializes them in a fixed order; Deinitialize shuts them down in that same
 * order. The summary's reset and repair commands forward to the options view model, so those
 * buttons run the options logic.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Frontend.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;

namespace Desktop.Motor.UI.Frontend.GearViewModels;

/// <summary>
/// The axis, navigator and module id go to the navigation base class; everything else is kept for
/// building the children in Initialize.
/// </summary>
public class ConfigurationViewModel : NavigatableViewModelBase
{
    /// <summary>
    /// The four child view model fields stay null until Initialize runs, so Deinitialize and the
    /// forwarding commands depend on Initialize having run first.
    /// </summary>
    private SumStateConfigViewModel _sumStateConfigViewModel;
    private ProductArticlesViewModel _productArticlesViewModel;
    private GearedDetailsViewModel _detailsViewModel;
    private readonly ISizerPluginPopUpService _popupService;
    private OptionsViewModel _optionsViewModel;
    /// <summary>
    /// The services below are not called here; they are only passed on to the details and options
    /// view models.
    /// </summary>
    private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
    private readonly IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> _changeConfiguration;
    private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
    private readonly IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> _getGearedMotorDetails;
    private readonly IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>
        _getDetails4Developer;
    private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>
        _getDefaultFactorsForSimpleSelection;
    private readonly ISizerGlobalization _globalization;
    private readonly IOpDataAvailabilityCheckerFactory _opDataAvailabilityCheckerFactory;
    private readonly IConfigHelpDataFactory _configurationHelpFactory;
    private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
    private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
    private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
    private readonly IRampUpController _rampUpController;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    /// <summary>
    /// Used only when building the geared details view model.
    /// </summary>
    private IFeatureToggleState FeatureToggleState { get; }
    private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
    /// <summary>
    /// Exposed publicly and also handed to the options view model, so both refer to the same repair
    /// controller instance.
    /// </summary>
    public IRepairConfigController RepairConfigController { get; }
    private readonly IDownloadableDatasheet _downLoadableDataSheetLink;
    /// <summary>
    /// Shared by every child and controller built in Initialize, so all of them work on the same
    /// axis.
    /// </summary>
    private readonly IAxis _axis;
    private readonly IChangeObserver _changeObserver;
    private ISizerLogger Logger { get; }

    /// <summary>
    /// Only assigns dependencies and creates no children, so building this object does no
    /// configuration work until Initialize is called.
    /// </summary>
    public ConfigurationViewModel(ISizerPluginPopUpService popupService, IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
        IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfiguration, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
        IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails,
        IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>
            getDetails4DeveloperService,
        IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>
            getDefaultFactorsForSimpleSelection,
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
        IRampUpController rampUpController,
        IFeatureToggleState featureToggleState,
        IDownloadableDatasheet downLoadableDataSheetLink,
        IRepairConfigController repairConfigController,
        IConfigInputBuilderFactory configInputBuilderFactory,
        ISizerLogger logger,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        : base(axis, sizerNavigator, currentModuleId)

    {
        _axis = axis;
        _changeObserver = changeObserver;
        _popupService = popupService;
        _getConfiguration = getConfiguration;
        _changeConfiguration = changeConfiguration;
        _startConfiguration = startConfiguration;
        _getGearedMotorDetails = getGearedMotorDetails;
        _getDetails4Developer = getDetails4DeveloperService;
        _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
        _globalization = globalization;
        _opDataAvailabilityCheckerFactory = opDataAvailabilityCheckerFactory;
        _configurationHelpFactory = configurationHelpFactory;
        _configResultsProviderFactory = configResultsProviderFactory;
        _loadDataProviderFactory = loadDataProviderFactory;
        _rampUpController = rampUpController;
        FeatureToggleState = featureToggleState;
        RepairConfigController = repairConfigController;
        _downLoadableDataSheetLink = downLoadableDataSheetLink;
        _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
        _configInputBuilderFactory = configInputBuilderFactory;
        _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        Logger = logger;
    }

    /// <summary>
    /// Each child property is set through SetProperty so that bindings are told when Initialize
    /// assigns a new child instance.
    /// </summary>
    public SumStateConfigViewModel SumStateConfigViewModel
    {
        get => _sumStateConfigViewModel;
        set => SetProperty(ref _sumStateConfigViewModel, value);
    }

    public ProductArticlesViewModel ProductArticlesViewModel
    {
        get => _productArticlesViewModel;
        set => SetProperty(ref _productArticlesViewModel, value);
    }

    public GearedDetailsViewModel DetailsViewModel
    {
        get => _detailsViewModel;
        set => SetProperty(ref _detailsViewModel, value);
    }

    public OptionsViewModel OptionsViewModel
    {
        get => _optionsViewModel;
        set => SetProperty(ref _optionsViewModel, value);
    }

    /// <summary>
    /// Creates new child instances on every call, so a second call replaces all four children.
    /// </summary>
    public override void Initialize()
    {
        // The articles controller gets the same axis and change observer as the other children.
        ProductArticlesViewModel = new ProductArticlesViewModel(_globalization, new ProductArticlesController(_axis, _changeObserver), _downLoadableDataSheetLink);
        // The four literal true arguments are positional flags whose meaning is set by the
        // GearedDetailsViewModel constructor; check its parameter order before changing them.
        DetailsViewModel = new GearedDetailsViewModel(_popupService, _getGearedMotorDetails, _getDetails4Developer, 
                                                      _getDefaultFactorsForSimpleSelection, FeatureToggleState, _axis,
                                                      _changeObserver, true, true, true, _globalization, true, 
                                                      _configResultsProviderFactory, _loadDataProviderFactory, _mechanicalSystemDataFactory, _rampUpController,
                                                      Logger, _auxiliaryInterfacesFactory);

        // Both controller strategies receive the culture that GetCurrentCulture returns at this
        // moment. A later culture change does not reach them until Initialize runs again.
        OptionsViewModel = new OptionsViewModel(_startConfiguration, _getConfiguration, _changeConfiguration, _popupService,
                                                new ChangeConfigurationControllerStrategy(_axis, _changeObserver, _globalization.GetCurrentCulture()), new ResetOptionsControllerStrategy(_axis, _configInputBuilderFactory, _globalization.GetCurrentCulture()),
                                                _opDataAvailabilityCheckerFactory, _configurationHelpFactory, _axis, _changeObserver, _globalization, RepairConfigController, _configInputBuilderFactory, Logger);

        // The lambdas read the OptionsViewModel property each time they run instead of capturing
        // one instance, so they always act on the current options child. Each forwards the options
        // view model itself as the command parameter, and CanExecute is forwarded too, so the
        // summary's buttons enable and disable together with the options commands.
        SumStateConfigViewModel = new SumStateConfigViewModel(_globalization, new SumStateController(_axis, _changeObserver), resetCommand: new DelegateCommand(() => OptionsViewModel.ResetCommand.Execute(OptionsViewModel), () => OptionsViewModel.ResetCommand.CanExecute(OptionsViewModel)), repairCommand: new DelegateCommand(() => OptionsViewModel.RepairCommand.Execute(OptionsViewModel), () => OptionsViewModel.RepairCommand.CanExecute(OptionsViewModel)));

        // Children are initialized only after all four exist, so the forwarding commands never
        // point at a missing options view model during a child's initialization. The order is
        // articles, summary, details, options.
        _productArticlesViewModel.Initialize();
        _sumStateConfigViewModel.Initialize();
        _detailsViewModel.Initialize();
        _optionsViewModel.Initialize();
    }

    /// <summary>
    /// Uses the backing fields directly and tears down in the same order as Initialize; each field
    /// must have been set by Initialize first.
    /// </summary>
    public override void Deinitialize()
    {
        _productArticlesViewModel.Deinitialize();
        _sumStateConfigViewModel.Deinitialize();
        _detailsViewModel.Deinitialize();
        _optionsViewModel.Deinitialize();
    }   
}
