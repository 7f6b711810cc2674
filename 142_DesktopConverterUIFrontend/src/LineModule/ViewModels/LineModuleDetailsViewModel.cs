// Missing from the first commit: the details (suitability) view model of the line module's dimensioning page, which
// LineModuleDimensioningViewModel creates; written like MotorModuleDetailsViewModel on the line module's own details
// controller strategy (141) and detail factory (LineModuleDetailFactory).
using System;
using System.Collections.ObjectModel;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.LineModule.Models;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    /// <summary>
    /// Shows the suitability of the line module of a DC link (or of the base type picked in the list) as computed by
    /// the line-module details service.
    /// </summary>
    public class LineModuleDetailsViewModel : BaseDetailsViewModel, IDisposable
    {
        /// <summary>
        /// Shows the suitability list of a line module, filled from the result of the line-module
        /// details service. A controller state machine requests that service through a
        /// DetailsControllerStrategy, and the strategy keeps the latest result and raises
        /// StateChanged, which OnStateChanged handles. UpdateContent and the show/hide command each
        /// build a new LineModuleDetailFactory from the current pending and error flags and the
        /// result, and then replace the whole suitability collection.
        /// </summary>
        private readonly IDCLink _dcLink;
        private readonly IProject _project;
        private readonly ISizerGlobalization _globalization;
        private readonly DetailsControllerStrategy _controllerStrategy;
        private readonly ControllerStateMachine<ISS_GetLineModuleDetails, GetLineModuleDetailsInput, GetLineModuleDetailsResult> _controllerStateMachine;
        /// <summary>
        /// Passed to GetSuitabilityData to choose whether detail rows are included; only the
        /// show/hide command toggles it.
        /// </summary>
        private bool _showDetails;

        public LineModuleDetailsViewModel(DetailsControllerStrategyParameters strategyParameters, IDCLink dcLink,
            IDCLinkForLineModuleFactory dcLinkForLineModuleFactory, ISS_GetLineModuleDetails getLineModuleDetails, IProject project,
            ISizerGlobalization globalization, IFeatureToggleState featureToggleState, ISizerLogger logger)
        {
            _dcLink = dcLink;
            _project = project;
            _globalization = globalization;
            _controllerStrategy = new DetailsControllerStrategy(strategyParameters);
            // The state machine drives the details service through the strategy created just
            // above; both live as long as this view model, and Dispose ends the state machine.
            _controllerStateMachine = new ControllerStateMachine<ISS_GetLineModuleDetails, GetLineModuleDetailsInput, GetLineModuleDetailsResult>(
                getLineModuleDetails, _controllerStrategy, logger);
        }

        public bool ShowDetails
        {
            get => _showDetails;
            set => SetProperty(ref _showDetails, value);
        }

        /// <summary>The line module's result as the details service last computed it.</summary>
        public GetLineModuleDetailsResult Result => _controllerStrategy.Result;

        protected override void InitializeVM()
        {
            SuitabilityHeaderText = "ID_LineModule_SuitabilityHeader";
            // Subscribing before the state machine starts ensures that a state change raised while
            // it initializes is not missed.
            _controllerStrategy.StateChanged += OnStateChanged;
            _controllerStateMachine.Initialize();
        }

        protected override void DeinitializeVM()
        {
            // Unsubscribing first keeps any StateChanged raised while the state machine shuts down
            // from reaching this view model.
            _controllerStrategy.StateChanged -= OnStateChanged;
            _controllerStateMachine.Deinitialize();
        }

        protected override void UpdateContent()
        {
            SuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(CreateFactory().GetSuitabilityData(_showDetails));
            // A null result does not count as missing, because null ?? true gives true and the
            // negation makes it false; only a result that reports ProductAvailableInDatabase as
            // false shows the message.
            ShowNotAvailableInDatabase = !(_controllerStrategy.Result?.ProductAvailableInDatabase ?? true);
            // With no result or an empty order number this is true unless the not-in-database flag
            // is already set, so the two flags are never both true.
            ShowNoDeviceSelected = string.IsNullOrEmpty(_controllerStrategy.Result?.OrderNumber) && !ShowNotAvailableInDatabase;
        }

        protected override void OnShowHideDetailCommandExecute(object parameter)
        {
            ShowDetails = !ShowDetails;
            // The button text is a text id chosen from the new state, so after the toggle it names
            // the next action.
            ConverterShowDetailsButtonText = ShowDetails ? "ID_Hide_Details" : "ID_Show_Details";
            SuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(CreateFactory().GetSuitabilityData(_showDetails));
        }

        public override void SetConverterToShowDetails(BaseBasetype4UI basetype4UI, bool considerOptions)
        {
            // A null base type passes a null order number to the strategy.
            _controllerStrategy.SetOrderNumberToShowDetails(basetype4UI?.OrderNumber, considerOptions);
        }

        public void Dispose()
        {
            _controllerStateMachine?.Dispose();
        }

        private LineModuleDetailFactory CreateFactory() =>
            new(IsPending, ErrorOccurred, _controllerStrategy.Result, _project, _globalization, _dcLink?.GetDCLinkAmbientConditions());
    }
}
