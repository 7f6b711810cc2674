using Desktop.Motor.UI.Frontend.DriveSystemViewModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.DriveSystem;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Frontend.DriveSystemViewModels
{
    /// <summary>
    /// View model for the selected drive system base type; it wires a controller strategy and a
    /// state machine around the drive system details service and owns a nested motor factors view
    /// model.
    /// </summary>
    public class SelectedBaseTypeViewModel : AbstractSelectedBaseTypeViewModel<IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>, GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>
    {
        /// <summary>
        /// Held here rather than passed to the base, because the state machine built in Initialize
        /// needs it as its service.
        /// </summary>
        private readonly IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> _getDriveSystemDetails;
        private SelectedMotorFactorsViewModel _selectedMotorFactorsViewModel;

        /// <summary>
        /// Used to get the default factors ambient temperature and height for simple selection of drive system
        /// </summary>
        protected IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> GetDefaultFactorsForSimpleSelection { get; }

        /// <summary>
        /// Used to get the torque factor and reason for simple selection of drive system
        /// </summary>
        protected IServiceBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult> GetTorqueFactorService { get; }

        /// <summary>
        /// GetMotorFactors
        /// </summary>
        public SelectedMotorFactorsViewModel SelectedMotorFactorsViewModel
        {
            get
            {
                return _selectedMotorFactorsViewModel;
            }
            set
            {
                SetProperty(ref _selectedMotorFactorsViewModel, value);
            }
        }

        /// <summary>
        /// Creates new instance of <see cref="SelectedBaseTypeViewModel"/>
        /// </summary>
        /// <param name="getDriveSystemDetails">Gets the drive system details</param>
        /// <param name="startConfiguration">Starts a configuration.</param>
        /// <param name="getDefaultFactorsForSimpleSelection">Gets default factors for simple selection</param>
        /// <param name="getTorqueFactorService">Gets the torque factor for simple selection</param>
        /// <param name="configResultsProviderFactory">Provides the drive system configuration results.</param>
        /// <param name="loadDataProviderFactory">Loads data provider for rotary motor</param>
        /// <param name="auxiliaryInterfacesFactory">Provides auxiliary interfaces to get Converter and Motor DataProvider</param>
        /// <param name="axis">Provides access to engineering data.</param>
        /// <param name="changeObserver">Used to observe changes of data and set an "Config change required" flag.</param>
        /// <param name="globalization">Globalization service</param>
        /// <param name="popupService">For showing pop up</param>
        /// <param name="configInputBuilderFactory">Builds drive system configuration inputs.</param>
        /// <param name="logger">For sending log messages</param>
        /// <param name="statisticService">Used to statistically capture certain user interactions</param>
        public SelectedBaseTypeViewModel(
            IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getDriveSystemDetails,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> getDefaultFactorsForSimpleSelection,
            IServiceBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult> getTorqueFactorService,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerGlobalization globalization,
            ISizerPluginPopUpService popupService,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerLogger logger,
            IStatisticService statisticService)
            : base(startConfiguration, axis, changeObserver, globalization, popupService, null,
                loadDataProviderFactory, configResultsProviderFactory, configInputBuilderFactory,
                null, logger, statisticService, auxiliaryInterfacesFactory)
        {
            // Only stores dependencies; all wiring waits for Initialize so that Deinitialize can
            // undo it symmetrically.
            _getDriveSystemDetails = getDriveSystemDetails;
            GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            GetTorqueFactorService = getTorqueFactorService;
        }

        /// <inheritdoc/>
        public override void Initialize()
        {
            // The strategy reads converter data through the drive system specific factory,
            // matching the provider returned by GetConverterDataProvider.
            SelectedBaseTypeControllerStrategy = new SelectedBaseTypeControllerStrategy(AuxiliaryInterfacesFactory.ConverterDataProviderForDriveSystemFactory, ConfigResultsProviderFactory, LoadDataProviderFactory, AuxiliaryInterfacesFactory.AxisDataForMotorFactory, Axis, ChangeObserver);
            // Handlers are attached before the state machine exists and is initialized, so no
            // result or state change raised during initialization is missed.
            SelectedBaseTypeControllerStrategy.ResultChanged += OnResultChanged;
            SelectedBaseTypeControllerStrategy.StateChanged += OnStateChanged;

            ControllerStateMachine = new ControllerStateMachine<IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>, GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>(_getDriveSystemDetails, SelectedBaseTypeControllerStrategy, Logger);

            // Pending and error flags start cleared on every Initialize, so a view model reused
            // after Deinitialize does not keep stale state.
            IsPending = false;
            ErrorOccurred = false;
            RemoveSelectedBaseTypeCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(OnRemoveSelectedBaseTypeCommandExecute, OnRemoveSelectedBaseTypeCommandCanExecute);
            // Assigned through the property once initialized, so a bound view is notified of the
            // new instance.
            var factorsViewModel=new SelectedMotorFactorsViewModel(Axis, ChangeObserver, GetTorqueFactorService, AuxiliaryInterfacesFactory.AxisDataForMotorFactory);
            factorsViewModel.Initialize();
            SelectedMotorFactorsViewModel = factorsViewModel;
            // Started last, after the commands and the factors view model exist, since results it
            // produces may be handled immediately.
            ControllerStateMachine.Initialize();
        }

        /// <inheritdoc/>
        public override void Deinitialize()
        {
            // Unsubscribed first so that events raised while the state machine shuts down no
            // longer reach this view model.
            SelectedBaseTypeControllerStrategy.ResultChanged -= OnResultChanged;
            SelectedBaseTypeControllerStrategy.StateChanged -= OnStateChanged;

            ControllerStateMachine.Deinitialize();
            // Deinitialize assumes Initialize ran before; otherwise the strategy and this field
            // are still null.
            _selectedMotorFactorsViewModel.Deinitialize();

        }

        /// <summary>
        /// Converter data is always created for the current axis id, so each call reflects the axis
        /// as it is at that moment.
        /// </summary>
        protected override Shared.Motor.DomainServices.Interfaces.IConverterDataProvider GetConverterDataProvider()
        {
            return AuxiliaryInterfacesFactory.ConverterDataProviderForDriveSystemFactory.CreateConverterDataProvider(Axis.Id);
        }
    }
}
