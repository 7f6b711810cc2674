/*
 * Builds the drive system configuration page out of four child view models: drive system details,
 * configuration options, product articles and a configuration summary state. The constructor only
 * stores the injected services, factories and flags. Initialize creates all four children, and all
 * of them share the same axis and change observer. For the options view model it also builds motor
 * and converter configuration strategies tied to the current culture. It makes the summary's reset
 * and repair commands forward to the options view model, then initializes the children in a fixed
 * order. Deinitialize tears them down in exactly the reverse order, so Initialize must have run
 * first.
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
using Desktop.Motor.UI.Backend.DriveSystem;
using Desktop.Motor.UI.Backend.DriveSystem.ConverterChangeConfigurationController;
using Desktop.Motor.UI.Backend.DriveSystem.GetConfigurationController;
using Desktop.Motor.UI.Backend.DriveSystem.MotorChangeConfigurationController;
using Desktop.Motor.UI.Backend.DriveSystem.ResetConfigurationController;
using Desktop.Motor.UI.Frontend.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Annotations;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using JetBrains.Annotations;
using SizerModule = Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule;

namespace Desktop.Motor.UI.Frontend.DriveSystemViewModels
{
    /// <summary>
    /// Lifecycle work happens in the Initialize and Deinitialize overrides of
    /// NavigatableViewModelBase; the axis, navigator and module id go to that base class.
    /// </summary>
    public class ConfigurationViewModel : NavigatableViewModelBase
    {
        /// <summary>
        /// This class never calls these factories itself; Initialize hands each one to the child
        /// that needs it, with the operating-data checker and help factories going to the options
        /// view model and the next four to the details view model.
        /// </summary>
        private readonly IOpDataAvailabilityCheckerFactory _opDataAvailabilityCheckerFactory;
        private readonly IConfigHelpDataFactory _configurationHelpFactory;
        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
        /// <summary>
        /// Given to the details view model as the flag after its four literal true arguments;
        /// nothing else reads it.
        /// </summary>
        private readonly bool _isEnabledBearingLifetime;
        /// <summary>
        /// Used only when building the product articles view model.
        /// </summary>
        private readonly IDownloadableDatasheet _downLoadableDataSheetLink;
        /// <summary>
        /// Needed only by the get, start and reset strategies built in Initialize; the two change
        /// strategies are created without it.
        /// </summary>
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        /// <summary>
        /// Passed only to the details view model.
        /// </summary>
        private readonly IRampUpController _rampUpController;
        /// <summary>
        /// These child view model fields stay null from construction until Initialize assigns them.
        /// </summary>
        private DriveSystemDetailsViewModel _detailsViewModel;
        private OptionsViewModel _optionsViewModel;
        private ProductArticlesViewModel _productArticlesViewModel;
        private SumStateConfigViewModel _sumStateConfigViewModel;

        /// <summary>
        /// Returns the <see cref="ISizerPluginPopUpService" /> for the Drive System
        /// </summary>
        private ISizerPluginPopUpService PopupService { get; }

        /// <summary>
        /// Gets the get configuration.
        /// </summary>
        /// <value>
        /// The get configuration.
        /// </value>
        private IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfiguration { get; }

        /// <summary>
        /// Gets the change configuration.
        /// </summary>
        /// <value>
        /// The change configuration.
        /// </value>
        private IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> ChangeConfiguration { get; }

        /// <summary>
        /// Gets the SS_StartConfiguration
        /// </summary>
        private IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfiguration { get; }

        /// <summary>
        /// Gets the get Geared motor details.
        /// </summary>
        /// <value>
        /// The get Geared motor details.
        /// </value>
        private IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> GetGearedMotorDetails { get; }

        /// <summary>
        /// Gets the get default factors for simple selection of drive systems.
        /// </summary>
        private IServiceBase<
                GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput,
                GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>
            GetDefaultFactorsForSimpleSelection { get; }

        /// <summary>
        /// Gets the application globalization
        /// </summary>
        private ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Returns the <see cref="IDriveSystemBrakingResistorFactory" />.
        /// </summary>
        private IDriveSystemBrakingResistorFactory BrakingResistorFactory { get; }

        /// <summary>
        /// Gets the axis.
        /// </summary>
        /// <value>
        /// The axis.
        /// </value>
        private IAxis Axis { get; }

        /// <summary>
        /// Gets the change observer.
        /// </summary>
        /// <value>
        /// The change observer.
        /// </value>
        private IChangeObserver ChangeObserver { get; }

        /// <summary>
        /// Returns the <see cref="IFeatureToggleState"/> of the application
        /// </summary>
        private IFeatureToggleState FeatureToggleState { get; }

        /// <summary>
        /// Returns the <see cref="IRepairConfigController"/> instance of the application
        /// </summary>
        public IRepairConfigController RepairConfigController { get; }

        /// <summary>
        /// Returns the <see cref="ISizerLogger"/> 
        /// </summary>
        private ISizerLogger Logger { get; }

        #region Dependent properties

        /// <summary>
        /// Assigned only from Initialize through the base class SetProperty, which writes the
        /// backing field by reference.
        /// </summary>
        [UsedImplicitly]
        public DriveSystemDetailsViewModel DetailsViewModel
        {
            get => _detailsViewModel;
            set => SetProperty(ref _detailsViewModel, value);
        }

        /// <summary>
        /// Read again at command execution time by the summary view model's forwarding commands, so
        /// whatever instance is stored here at that moment receives reset and repair requests.
        /// </summary>
        [UsedImplicitly]
        public OptionsViewModel OptionsViewModel
        {
            get => _optionsViewModel;
            set => SetProperty(ref _optionsViewModel, value);
        }

        [UsedImplicitly]
        public ProductArticlesViewModel ProductArticlesViewModel
        {
            get => _productArticlesViewModel;
            set => SetProperty(ref _productArticlesViewModel, value);
        }

        [UsedImplicitly]
        public SumStateConfigViewModel SumStateConfigViewModel
        {
            get => _sumStateConfigViewModel;
            set => SetProperty(ref _sumStateConfigViewModel, value);
        }

        #endregion

        /// <summary>
        /// No child view model exists after construction, and no service is called here; everything
        /// is deferred to Initialize.
        /// </summary>
        public ConfigurationViewModel(
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerNavigator sizerNavigator,
            SizerModule currentModuleId,
            ISizerPluginPopUpService popupService,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
            IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfiguration,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getGearedMotorDetails,
            IServiceBase<
                    GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput,
                    GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>
                getDefaultFactorsForSimpleSelection,
            IDriveSystemBrakingResistorFactory brakingResistorFactory,
            IOpDataAvailabilityCheckerFactory opDataAvailabilityCheckerFactory,
            IConfigHelpDataFactory configurationHelpFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            ISizerGlobalization globalization,
            bool isEnabledBearingLifetime,
            IDownloadableDatasheet downLoadableDataSheetLink,
            IRampUpController rampUpController,
            IFeatureToggleState featureToggleState,
            IRepairConfigController repairConfigController,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerLogger logger) : base(axis, sizerNavigator, currentModuleId)
        {
            // Arguments are stored as received, with no null checks, so a missing dependency only
            // shows up once Initialize passes it on or a child uses it.
            Axis = axis;
            PopupService = popupService;
            GetConfiguration = getConfiguration;
            ChangeConfiguration = changeConfiguration;
            StartConfiguration = startConfiguration;
            GetGearedMotorDetails = getGearedMotorDetails;
            GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            Globalization = globalization;
            BrakingResistorFactory = brakingResistorFactory;
            ChangeObserver = changeObserver;
            _opDataAvailabilityCheckerFactory = opDataAvailabilityCheckerFactory;
            _configurationHelpFactory = configurationHelpFactory;
            _configResultsProviderFactory = configResultsProviderFactory;
            _loadDataProviderFactory = loadDataProviderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _isEnabledBearingLifetime = isEnabledBearingLifetime;
            _downLoadableDataSheetLink = downLoadableDataSheetLink;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _rampUpController = rampUpController;
            FeatureToggleState = featureToggleState;
            RepairConfigController = repairConfigController;
            Logger = logger;
        }

        /// <summary>
        /// Each call creates new child instances and assigns them over any existing ones, then
        /// initializes them.
        /// </summary>
        public override void Initialize()
        {
            // The four literal true arguments come just before _isEnabledBearingLifetime in the
            // parameter list; what each one switches on is defined by DriveSystemDetailsViewModel.
            DetailsViewModel = new DriveSystemDetailsViewModel(
                Axis,
                ChangeObserver,
                GetGearedMotorDetails,
                GetDefaultFactorsForSimpleSelection,
                BrakingResistorFactory,
                _configResultsProviderFactory,
                _loadDataProviderFactory,
                _auxiliaryInterfacesFactory,
                _mechanicalSystemDataFactory,
                PopupService,
                Globalization,
                true,
                true,
                true,
                true,
                _isEnabledBearingLifetime,
                _rampUpController,
                FeatureToggleState,
                Logger
            );


            // Seven strategies are built here: get, change and reset for the motor, and get,
            // start, reset and change for the converter, so only the converter side gets a start
            // strategy. Each strategy and the options view model receive the culture from a
            // separate GetCurrentCulture call made at Initialize time.
            OptionsViewModel = new OptionsViewModel(
                Axis,
                ChangeObserver,
                PopupService,
                GetConfiguration,
                ChangeConfiguration,
                StartConfiguration,
                new DriveSystemMotorGetConfigurationControllerStrategy(Axis, _configInputBuilderFactory, Globalization.GetCurrentCulture()),
                new DriveSystemConverterGetConfigurationControllerStrategy(Axis, _configInputBuilderFactory, Globalization.GetCurrentCulture()),
                new DriveSystemMotorChangeConfigurationControllerStrategy(Axis, Globalization.GetCurrentCulture()),
                new DriveSystemConverterStartConfigurationControllerStrategy(Axis, _configInputBuilderFactory, Globalization.GetCurrentCulture()),
                new DriveSystemMotorResetConfigurationControllerStrategy(Axis, _configInputBuilderFactory, Globalization.GetCurrentCulture()),
                new DriveSystemConverterResetConfigurationControllerStrategy(Axis, _configInputBuilderFactory, Globalization.GetCurrentCulture()),
                new DriveSystemConverterChangeConfigurationControllerStrategy(Axis, Globalization.GetCurrentCulture()),
                _opDataAvailabilityCheckerFactory,
                _configurationHelpFactory,
                Globalization.GetCurrentCulture(),
                RepairConfigController,
                Logger
            );

            // The product articles controller watches the same axis and change observer as the
            // other children; the fully qualified name selects the drive system variant of the
            // controller.
            ProductArticlesViewModel = new ProductArticlesViewModel(Globalization, new Desktop.Motor.UI.Backend.DriveSystem.ProductArticlesController(Axis, ChangeObserver), _downLoadableDataSheetLink);

            // The summary's two commands are wrappers. Execute and CanExecute both forward to the
            // options view model's ResetCommand and RepairCommand and pass the options view model
            // itself as the parameter. The lambdas read the OptionsViewModel property when they
            // run, not when they are created, so they depend on options having been assigned
            // above.
            SumStateConfigViewModel = new SumStateConfigViewModel(
                Globalization,
                new Desktop.Motor.UI.Backend.DriveSystem.SumStateController(Axis, ChangeObserver),
                new DelegateCommand(
                    () =>
                        OptionsViewModel.ResetCommand.Execute(OptionsViewModel),
                    () =>
                        OptionsViewModel.ResetCommand.CanExecute(OptionsViewModel)),
                new DelegateCommand(
                    () =>
                        OptionsViewModel.RepairCommand.Execute(OptionsViewModel),
                    () =>
                        OptionsViewModel.RepairCommand.CanExecute(OptionsViewModel)
                ));

            // Every child has been constructed before any Initialize call, so the summary can
            // initialize first even though its commands point at the options view model, which is
            // initialized later. The order is summary, product articles, options, details.
            SumStateConfigViewModel.Initialize();
            ProductArticlesViewModel.Initialize();
            OptionsViewModel.Initialize();
            DetailsViewModel.Initialize();
        }

        /// <summary>
        /// The teardown order, details, options, product articles, summary, is exactly the reverse
        /// of the order used in Initialize. If Initialize never ran, the first call here hits a
        /// null DetailsViewModel and throws NullReferenceException.
        /// </summary>
        public override void Deinitialize()
        {
            DetailsViewModel.Deinitialize();
            OptionsViewModel.Deinitialize();
            ProductArticlesViewModel.Deinitialize();
            SumStateConfigViewModel.Deinitialize();
        }
    }
}
