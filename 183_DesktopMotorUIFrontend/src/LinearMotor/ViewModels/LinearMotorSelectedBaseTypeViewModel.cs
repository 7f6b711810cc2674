using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Interfaces;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.LinearMotor.Models;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System.Collections.ObjectModel;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels
{
    /// <summary>
    ///     View model of the view showing the selected linear motor.
    /// </summary>
    public sealed class LinearMotorSelectedBaseTypeViewModel : SelectedBaseTypeListViewModelBase<LinearMotorBaseTypeListItemViewModel>
    {
        private SelectedLinearMotorFactorsViewModel _selectedMotorFactorsViewModel;

        /// <summary>
        ///     Gets the controller for the selection of linear motors.
        /// </summary>
        public ILinearMotorSelectedBaseTypeController Controller { get; }

        /// <summary>
        ///     Gets proxy so that ui model will be updated if user model changes.
        /// </summary>
        public IChangeObserver ChangeObserver { get; }

        /// <summary>
        ///     Gets the popup service for opening popups in plugins.
        /// </summary>
        public ISizerPluginPopUpService PopupService { get; }

        /// <summary>
        /// Gets the service for start configuration
        /// </summary>
        public IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfiguration { get; }

        /// <summary>
        /// Gets the service for get update selected motor basetype
        /// </summary>
        public IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> GetUpdatedSelectedMotorBaseType { get; }

        /// <summary>
        /// Gets the Auxiliary Interface Wizard Factory
        /// </summary>
        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

        /// <summary>
        /// Gets the config input builder Factory
        /// </summary>
        public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

        /// <summary>
        ///     Gets the statistic service.
        /// </summary>
        public IStatisticService StatisticService { get; }

        /// <summary>
        ///     Gets the command that opens the product migration dialog.
        /// </summary>
        public DelegateCommand MigrateProductDialogCommand { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="LinearMotorSelectedBaseTypeViewModel" /> class.
        /// </summary>
        /// <param name="controller">Is the controller for the selection of linear motors.</param>
        /// <param name="globalization">Globalization service to access locale from.</param>
        /// <param name="changeObserver">Proxy so that ui model will be updated if user model changes</param>
        /// <param name="popupService">Popup service for opening popups in plugins.</param>
        /// <param name="startConfiguration">The service for start configuration</param>
        /// <param name="getUpdatedSelectedMotorBaseType">The service for get update selected motor basetype</param>
        /// <param name="auxiliaryInterfacesFactory">The Auxiliary Interface Wizard Factory</param>
        /// <param name="configInputBuilderFactory">The config input builder Factory</param>
        /// <param name="featureToggleState">The feature toggle state.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="statisticService">The statistic service.</param>
        public LinearMotorSelectedBaseTypeViewModel(ILinearMotorSelectedBaseTypeController controller,
            ISizerGlobalization globalization, IChangeObserver changeObserver,
            ISizerPluginPopUpService popupService,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> getUpdatedSelectedMotorBaseType,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IFeatureToggleState featureToggleState,
            ISizerLogger logger,
            IStatisticService statisticService)
            : base(globalization, featureToggleState, logger)
        {
            // Only the controller is checked for null; it is used straight away below to build the
            // factors view model, so a null here would otherwise fail later with a less clear
            // error.
            ArgumentNullException.ThrowIfNull(controller);
            Controller = controller;
            ChangeObserver = changeObserver;
            PopupService = popupService;
            StartConfiguration = startConfiguration;
            GetUpdatedSelectedMotorBaseType = getUpdatedSelectedMotorBaseType;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            StatisticService = statisticService;
            // The factors view model is created here so it exists before Initialize runs;
            // Initialize calls its Initialize and Deinitialize calls its Deinitialize.
            _selectedMotorFactorsViewModel = new SelectedLinearMotorFactorsViewModel(controller.Axis, controller.GetSelectedMotorFactorsController());
            RemoveSelectedBaseTypeCommand = new DelegateCommand(OnRemoveSelectedBaseTypeCommandExecute, OnRemoveSelectedBaseTypeCommandCanExecute);
        }

        /// <summary>
        ///     Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            SelectedMotorFactorsViewModel.Initialize();
            // The handler is attached before the controller is initialized, so a selection change
            // raised during Controller.Initialize is not missed.
            Controller.MotorSelectionChanged += OnSelectedMotorBaseTypeChanged;
            Controller.Initialize();

            // The migration command is created in Initialize rather than the constructor, so it is
            // null until Initialize has run.
            MigrateProductDialogCommand = new DelegateCommand(OnMigrateProductDialog, OnMigrateProductDialogCanExecute);
        }

        /// <summary>
        ///     Deinitializes this instance.
        /// </summary>
        public override void Deinitialize()
        {
            // The MotorSelectionChanged handler attached in Initialize is detached here.
            Controller.MotorSelectionChanged -= OnSelectedMotorBaseTypeChanged;
            SelectedMotorFactorsViewModel.Deinitialize();

            // The controller is deinitialized before the base class, the reverse of the order used
            // in Initialize.
            Controller.Deinitialize();
            base.Deinitialize();
        }

        private void OnSelectedMotorBaseTypeChanged(object sender, EventArgs e)
        {
            // Pending and busy state are copied from the controller on every change, so the list
            // shows as busy while the selection is still being worked out.
            IsPending = Controller.IsPending;
            BaseTypeListIsBusy = IsPending;
            ErrorOccurred = Controller.ErrorOccurred;
            // Content is rebuilt only once the controller is no longer pending, so partial motor
            // details are never shown.
            if (!IsPending)
            {
                UpdateContent();
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch: it ends up empty when no motor is selected, or holding
        /// one item that is also the selected item.
        /// </summary>
        private void UpdateContent()
        {
            // update selected basetype item:
            MotorBaseTypes = new ObservableCollection<LinearMotorBaseTypeListItemViewModel>();
            // The old selection is cleared first, so nothing stays selected when the details carry
            // no order number.
            SelectedMotorBaseType = null;
            GetLinearMotorDetailsResult linearMotorDetails = Controller.GetLinearMotorDetailsResult;
            // An empty or null order number means no motor is selected, and the list stays empty.
            if (!string.IsNullOrEmpty(linearMotorDetails.OrderNumber))
            {

                LinearMotorUiBaseTypeModel uiBaseType = new LinearMotorUiBaseTypeModel(linearMotorDetails, Globalization);
                // The item is always created as selected (true), because this list only ever holds
                // the chosen motor.
                LinearMotorBaseTypeListItemViewModel item = new LinearMotorBaseTypeListItemViewModel(uiBaseType, true, Controller.Axis.IsConverterSelected(), Controller.Axis, ChangeObserver, PopupService, Globalization.GetCurrentCulture(),
                    StartConfiguration, GetUpdatedSelectedMotorBaseType, AuxiliaryInterfacesFactory, ConfigInputBuilderFactory, Logger, StatisticService);
                // The item is initialized before it is added, so the view never binds to an item
                // that has not been initialized.
                item.Initialize();
                MotorBaseTypes.Add(item);
                SelectedMotorBaseType = item;
            }
            // The successor flag is set even when no motor is shown, and UpdateFlags runs last so
            // it sees the new list and flag.
            HasSuccessorProduct = linearMotorDetails.HasSuccessorProduct;
            UpdateFlags();
        }

        /// <summary>
        ///     Gets the view model for the selected motor factors
        /// </summary>
        public SelectedLinearMotorFactorsViewModel SelectedMotorFactorsViewModel
        {
            get => _selectedMotorFactorsViewModel;
            set => SetProperty(ref _selectedMotorFactorsViewModel, value);
        }

        /// <summary>
        ///     Gets a value indicating whether the motor selection was done simple way is simple selection way.
        ///     ( if not then it was done with order numbers)
        /// </summary>
        protected override bool IsMotorSimpleSelection => Controller?.IsMotorSimpleSelection ?? false;

        /// <summary>
        ///     Gets a value indicating whether this instance has the successor product
        /// </summary>
        protected override bool HasSuccessorProduct { get; set; }

        /// <summary>
        ///     Gets the selected base type to remove from selected base type.
        /// </summary>
        public ICommand RemoveSelectedBaseTypeCommand { get; set; }

        /// <summary>
        /// Removing is always allowed; the controller decides what happens when nothing is
        /// selected.
        /// </summary>
        private static bool OnRemoveSelectedBaseTypeCommandCanExecute()
        {
            return true;
        }

        private void OnRemoveSelectedBaseTypeCommandExecute()
        {
            Controller.DeleteSelectedBaseType();
        }

        /// <summary>
        ///     The event that occurs when the migration dialog is opened
        /// </summary>
        public void OnMigrateProductDialog()
        {

        }

        /// <summary>
        ///     Checks if the migration dialog can be opened
        /// </summary>
        /// <returns>Always true.</returns>
        public bool OnMigrateProductDialogCanExecute()
        {
            return true;
        }
    }
}
