/*
 * Drives the details panel for the motor module of one axis. A DetailsControllerStrategy holds the
 * latest details result, and a ControllerStateMachine runs the GetMotorModuleDetails service with
 * that strategy. The strategy's StateChanged events go to OnStateChanged. UpdateContent and the
 * show/hide command turn the strategy's Result into suitability and frequency rows through
 * MotorModuleDetailFactory. The surrounding dimensioning view calls SetConverterToShowDetails,
 * which passes the chosen order number to the strategy and the same converter data to the ramp-up
 * controller. InitializeVM must run before any result is expected, and DeinitializeVM undoes what
 * it started.
 */
using System;
using System.Collections.ObjectModel;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.RampUp;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.MotorModule.Models;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    public class MotorModuleDetailsViewModel : BaseDetailsViewModel, IDisposable
    {
        private readonly IAxis _axis;
        private readonly Shared.Common.Infrastructure.Globalization.ISizerGlobalization _globalization;
        private readonly DetailsControllerStrategy _controllerStrategy;
        /// <summary>
        /// Runs the details service with inputs supplied by _controllerStrategy; it is created in
        /// the constructor, started in InitializeVM, stopped in DeinitializeVM and released in
        /// Dispose.
        /// </summary>
        private readonly ControllerStateMachine<IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>,GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> _controllerStateMachine;

        #region properties
        private bool _showSolution;
        /// <summary>
        /// Read directly by UpdateContent and the toggle command; it is written through ShowDetails
        /// so bindings are notified.
        /// </summary>
        private bool _showDetails;

        public bool ShowSolution
        {
            get => _showSolution;
            set => SetProperty(ref _showSolution, value);
        }

        public bool ShowDetails
        {
            get => _showDetails;
            set => SetProperty(ref _showDetails, value);
        }

        private readonly IRampUpController _rampUpController;
        /// <summary>
        /// Created once in the constructor in the InDetailsView context; its Initialize and
        /// Deinitialize follow this view model's.
        /// </summary>
        private RampUpViewModel _rampUpViewModel;

        public RampUpViewModel RampUpViewModel
        {
            get => _rampUpViewModel;
            set => SetProperty(ref _rampUpViewModel, value);
        }

        #endregion

        public MotorModuleDetailsViewModel(
            IChangeObserver changeObserver,
            IAxis axis,
            IMotorModuleInputFactory motorModuleInputFactory,
            IServiceBase<Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails.GetMotorModuleDetailsInput,
                Shared.Converter.ApplicationServices.Common.GetMotorModuleDetailsResult> getMotorModuleDetails,
            Shared.Common.Infrastructure.Globalization.ISizerGlobalization globalization,
            IRampUpController rampUpController,
            ISizerPluginPopUpService popupService,
            IFeatureToggleState featureToggleState, ISizerLogger logger)
        {
            _axis = axis;
            _globalization = globalization;
            _controllerStrategy = new DetailsControllerStrategy(
                changeObserver,
                axis,
                motorModuleInputFactory);

           _controllerStateMachine = new ControllerStateMachine<IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>,GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>(
                getMotorModuleDetails, _controllerStrategy, logger);

            // Frequency rows stay visible for motor modules, while InitializeVM collapses the
            // capability section.
            IsFrequenciesVisible = true;
            _rampUpController = rampUpController;
            _rampUpViewModel = new RampUpViewModel(RampUpViewModel.Context.InDetailsView, popupService, _rampUpController, _globalization, featureToggleState);
        }

        protected override void InitializeVM()
        {
            CapabilityVisibility = System.Windows.Visibility.Collapsed;
            SuitabilityHeaderText = "ID_MotorModule_SuitabilityHeader";

            // Attached before the state machine is initialized, so state changes raised from that
            // point on reach OnStateChanged.
            _controllerStrategy.StateChanged += OnStateChanged;

            _controllerStateMachine.Initialize();
            _rampUpViewModel.Initialize();
        }
        protected override void DeinitializeVM()
        {
            // Detached first so no state change reaches this view model while the state machine
            // and ramp-up view are shut down.
            _controllerStrategy.StateChanged -= OnStateChanged;
            _controllerStateMachine.Deinitialize();
            _rampUpViewModel.Deinitialize();
        }

        protected override void UpdateContent()
        {
            // Ambient conditions and motor selection are read again on each update, so the rows
            // follow the axis's current portfolio settings.
            var ambientConditions =
                _axis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings().AmbientConditions;
            bool isMotorSelected = _axis.IsMotorSelected();

            // The fourth argument is null; Result can also be null before the service has
            // answered, and the factory receives IsPending and ErrorOccurred alongside it.
            var mmFactory = new MotorModuleDetailFactory(
                IsPending, ErrorOccurred, _controllerStrategy.Result, null, _globalization, ambientConditions, isMotorSelected);
            // Both collections are replaced, not cleared, so bindings see a new instance; the
            // suitability rows depend on _showDetails.
            SuitabilityCollection = new ObservableCollection<Desktop.Common.UI.Frontend.SuitabilityDetailModel>(mmFactory.GetSuitabilityData(_showDetails));
            FrequencyCollection = new ObservableCollection<Desktop.Common.UI.Frontend.SuitabilityDetailModel>(mmFactory.GetFrequencyData());
            SetVisibilityFlags();
        }

        private void SetVisibilityFlags()
        {
            // True when the result carries a non-empty order number; false when the result or its
            // order number is null or empty.
            var isOrderNotAvailable = !string.IsNullOrEmpty(_controllerStrategy.Result?.OrderNumber);
            
            // Example: with no result yet, ProductAvailableInDatabase falls back to true, so this
            // flag is false, ShowNoDeviceSelected becomes true and ShowSolution false.
            ShowNotAvailableInDatabase = !(_controllerStrategy.Result?.ProductAvailableInDatabase ?? true);
            ShowNoDeviceSelected = !isOrderNotAvailable && !ShowNotAvailableInDatabase;

            // The solution shows only for a result that has an order number and is available in
            // the database.
            ShowSolution = !ShowNotAvailableInDatabase && !ShowNoDeviceSelected;
        }

        protected override void OnShowHideDetailCommandExecute(object parameter)
        {
            var ambientConditions =
                _axis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings().AmbientConditions;
            bool isMotorSelected = _axis.IsMotorSelected();

            var mmFactory = new MotorModuleDetailFactory
                (IsPending, ErrorOccurred, _controllerStrategy.Result, null, _globalization, ambientConditions, isMotorSelected);

            // The flag is toggled before the rows are rebuilt, so GetSuitabilityData receives the
            // new value: starting from false, the panel switches to detailed rows and the button
            // to ID_Hide_Details.
            ShowDetails = !ShowDetails;
            ConverterShowDetailsButtonText = ShowDetails ? "ID_Hide_Details" : "ID_Show_Details";
            SuitabilityCollection = new(mmFactory.GetSuitabilityData(_showDetails));
        }

        public override void SetConverterToShowDetails(Frontend.Common.Models.BaseBasetype4UI basetype4UI,
            bool considerOptions)
        {
            // A null basetype4UI passes a null order number to the strategy; the ramp-up
            // controller then receives an empty order number and series -1, with the six remaining
            // inputs null.
            _controllerStrategy.SetOrderNumberToShowDetails(basetype4UI?.OrderNumber, considerOptions);
            _rampUpController.SetConverterInputData(
                new (considerOptions, basetype4UI?.OrderNumber ?? string.Empty, basetype4UI?.SeriesId ?? -1, null,
                null, null, null, null, null));
        }

        public void Dispose()
        {
            // The state machine is the only member released here.
            _controllerStateMachine?.Dispose();
        }
    }
}
