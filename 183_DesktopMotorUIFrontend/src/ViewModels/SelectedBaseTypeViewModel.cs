/*
 * Runs the motor details service for the selected base type and exposes a child view model for its
 * factors and a command for the product migration pop-up. Initialize creates a controller strategy
 * from base-class dependencies, attaches the inherited result and state handlers, and wraps the
 * strategy with the details service in a ControllerStateMachine. It then starts that machine after
 * the factors view model is ready. Deinitialize detaches the handlers and stops both the state
 * machine and the factors view model, so it must only follow Initialize.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Microsoft.Practices.Prism.Commands;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    public class SelectedBaseTypeViewModel : AbstractSelectedBaseTypeViewModel<
        IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult>, GetMotorDetailsInput, GetMotorDetailsResult>
    {
        private readonly IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> _getMotorDetails;
        private readonly IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult>
            _getTorqueFactorService;

        /// <summary>
        /// Set only by Initialize. Deinitialize calls it directly, so calling Deinitialize without
        /// a prior Initialize throws.
        /// </summary>
        private SelectedMotorFactorsViewModel _selectedMotorFactorsViewModel;

        public IProductMigrator ProductMigrator { get; }

        public SelectedMotorFactorsViewModel SelectedMotorFactorsViewModel
        {
            get { return _selectedMotorFactorsViewModel; }
            set { SetProperty(ref _selectedMotorFactorsViewModel, value); }
        }

        public DelegateCommand MigrateProductDialogCommand { get; private set; }

        public SelectedBaseTypeViewModel(
            IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerGlobalization globalization,
            IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult> getTorqueFactorService,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            ISizerPluginPopUpService popupService,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> getUpdatedSelectedMotorBaseType,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            IProductMigrator productMigrator, IFeatureToggleState featureToggleState,
            IConfigInputBuilderFactory configInputBuilderFactory, ISizerLogger logger,
            IStatisticService statisticService, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(startConfiguration, axis, changeObserver, globalization, popupService, getUpdatedSelectedMotorBaseType, loadDataProviderFactory, configResultsProviderFactory, configInputBuilderFactory, featureToggleState, logger, statisticService, auxiliaryInterfacesFactory)
        {
            // Most dependencies go to the base constructor. Only the migrator and the two services
            // used by Initialize are kept here.
            ProductMigrator = productMigrator;
            _getMotorDetails = getMotorDetails;
            _getTorqueFactorService = getTorqueFactorService;
        }
        
        public override void Initialize()
        {
            // A new strategy is built on every Initialize from the base-class properties, so the
            // handlers must be re-attached each time, as the next two lines do.
            SelectedBaseTypeControllerStrategy = new SelectedBaseTypeControllerStrategy(Axis, ChangeObserver, LoadDataProviderFactory, ConfigResultsProviderFactory, AuxiliaryInterfacesFactory);
            SelectedBaseTypeControllerStrategy.ResultChanged += OnResultChanged;
            SelectedBaseTypeControllerStrategy.StateChanged += OnStateChanged;
            
            ControllerStateMachine = new ControllerStateMachine<IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult>, GetMotorDetailsInput, GetMotorDetailsResult>(_getMotorDetails, SelectedBaseTypeControllerStrategy, Logger);
            // The pending and error flags are reset before the state machine starts, so the view
            // does not show leftovers from an earlier run.
            IsPending = false;
            ErrorOccurred = false;

            RemoveSelectedBaseTypeCommand = new DelegateCommand(OnRemoveSelectedBaseTypeCommandExecute, OnRemoveSelectedBaseTypeCommandCanExecute);

            // Assigned through the property once initialized, so PropertyChanged is raised and
            // a bound view picks up the new instance.
            var factorsViewModel = new SelectedMotorFactorsViewModel(Axis, ChangeObserver, _getTorqueFactorService, AuxiliaryInterfacesFactory);
            factorsViewModel.Initialize();
            SelectedMotorFactorsViewModel = factorsViewModel;

            // The state machine starts only after the handlers, RemoveSelectedBaseTypeCommand and
            // the factors view model exist.
            ControllerStateMachine.Initialize();

            // This command is created after the state machine starts, so it stays null until
            // Initialize completes.
            MigrateProductDialogCommand = new DelegateCommand(OnMigrateProductDialog, OnMigrateProductDialogCanExecute);
        }

        public override void Deinitialize()
        {
            SelectedBaseTypeControllerStrategy.ResultChanged -= OnResultChanged;
            SelectedBaseTypeControllerStrategy.StateChanged -= OnStateChanged;
            // Stops the details service run, which Initialize started.
            ControllerStateMachine.Deinitialize();

            _selectedMotorFactorsViewModel.Deinitialize();
        }

        public void OnMigrateProductDialog()
        {
            // Opens the migration pop-up modally, using this view model's migrator, globalization
            // and pop-up service.
            MigrateProductsPopUpViewModel.ShowModal(ProductMigrator, null, Globalization, PopupService);
        }

        public bool OnMigrateProductDialogCanExecute()
        {
            // The migration dialog is always available.
            return true;
        }
    }
}
