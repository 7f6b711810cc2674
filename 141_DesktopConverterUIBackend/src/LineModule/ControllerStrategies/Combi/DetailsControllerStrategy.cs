/*
 * Collects the input for the combi line module details search from two sources: the DC link's
 * first line module and a one-shot user selection pushed in through SetOrderNumberToShowDetails.
 * That setter stores the order number without hyphens, the slot assignments, the internal and
 * expansion axis settings and several flags, marks the selection as pending and raises
 * InputChanged. GetInputData uses the pending order number once when it is non-empty or the
 * preselection was empty. Otherwise it falls back to the line module's selected base type. It also
 * builds per-axis motor module inputs and then resets the pending selection, the base-type-changed
 * flag and the options flag. Search state and results come back through setters that raise
 * StateChanged and ResultChanged.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Combi
{
    public class DetailsControllerStrategy : IControllerStrategy<GetLineModuleDetailsInput, GetLineModuleDetailsResult>
    {
        private readonly IProject _project;
        private readonly IReadOnlyDCLink _dcLink;
        private readonly ICableDataForLineModuleFactory _cableDataForLineModuleFactory;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;
        private readonly ISizerGlobalization _globalization;
        private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;
        private readonly IMotorModuleDataForLineModuleCombiFactory _motorModuleDataForLineModuleCombiFactory;
        private readonly ICpuPulseFrequencyLimitForConverterFactory _cpuPulseFrequencyLimitForConverterFactory;

        /// <summary>
        /// Lets a pending selection with an empty order number still override the line module's own
        /// base type.
        /// </summary>
        private bool _isPreSelectedOrderNumberEmpty;
        private string _orderNumber;
        /// <summary>
        /// Set true only by SetOrderNumberToShowDetails and cleared by each GetInputData call, so a
        /// selection is applied at most once.
        /// </summary>
        private bool _userSelectionOnBasetypeList;
        /// <summary>
        /// Null until SetOrderNumberToShowDetails runs, and GetStateOfInputs reports Waiting while
        /// it is null. It also supplies each internal axis's selected pulse frequency.
        /// </summary>
        private CombiAssignmentSlot[] _tempSlotAssignedAxisIds;
        private Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers _orderNumbers;
        private IDictionary<CombiSlotId, MotorModulePortfolioSelectionSettings> _internalAxes;
        private IDictionary<CombiSlotId, MotorModulePortfolioSelectionSettings> _expansionAxes;
        /// <summary>
        /// Reported in exactly one GetInputData result and cleared there.
        /// </summary>
        private bool _baseTypeChanged;
        private bool _considerLowOutputFrequency;
        private readonly MotorModuleDetailsInputHelper _motorModuleDetailsInputHelper;
        private bool _considerOptions = true; //  enables or disables consideration of options for Axis Details;

        private SearchServiceState _state;
        private GetLineModuleDetailsResult _result;

        public event EventHandler InputChanged;
        public event EventHandler StateChanged;
        public event EventHandler ResultChanged;

        /// <summary>
        /// Every assignment raises StateChanged, with the new state wrapped in
        /// ControllerStrategyEventArgs.
        /// </summary>
        public SearchServiceState State
        {
            get { return _state; }
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, new ControllerStrategyEventArgs(_state));
            }
        }
        /// <summary>
        /// Every assignment raises ResultChanged, even when the same result object is set again.
        /// </summary>
        public GetLineModuleDetailsResult Result
        {
            get { return _result; }
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        private readonly IReadOnlyLineModule _lineModule;

        /// <summary>
        /// Copies the dependencies out of the parameter object and builds the helper that produces
        /// motor module details for both internal and expansion axes.
        /// </summary>
        public DetailsControllerStrategy(DetailsControllerStrategyParameters detailsStrategyParameters)
        {
            _dcLink = detailsStrategyParameters.DcLink;
            _project = detailsStrategyParameters.Project;
            _cableDataForLineModuleFactory = detailsStrategyParameters.CableDataForLineModuleFactory;
            _lineModuleDataFactory = detailsStrategyParameters.LineModuleDataFactory;
            _dcLinkForLineModuleFactory = detailsStrategyParameters.DcLinkForLineModuleFactory;
            _globalization = detailsStrategyParameters.Globalization;
            _userSelectionOnBasetypeList = false;
            _lineModuleConfigInputBuilderFactory = detailsStrategyParameters.LineModuleConfigInputBuilderFactory;
            // Null when there is no DC link or it has no line modules. GetInputData guards most
            // uses with ?., including the parallel connection count at the end.
            _lineModule = _dcLink?.GetLineModules().FirstOrDefault();
            _motorModuleDataForLineModuleCombiFactory = detailsStrategyParameters.MotorModuleDataForLineModuleCombiFactory;
            _cpuPulseFrequencyLimitForConverterFactory = detailsStrategyParameters.CpuPulseFrequencyLimitForConverterFactory;

            _motorModuleDetailsInputHelper = new MotorModuleDetailsInputHelper(
                _project,
                detailsStrategyParameters.MotorData4ConverterDimensioningFactory,
                detailsStrategyParameters.MotorModuleDataForCombiFactory,
                detailsStrategyParameters.ConfigInputBuilderFactory,
                detailsStrategyParameters.DimensioningSpecificationsFactory,
                _cpuPulseFrequencyLimitForConverterFactory,
                _globalization);
        }
        /// <summary>
        /// Order of work: choose the order number, product family and slot map; build the options,
        /// DC link and cable inputs; build the per-axis details; reset the one-shot flags. The
        /// flags are copied first, so the result still reports the state this call consumed.
        /// </summary>
        public GetLineModuleDetailsInput GetInputData()
        {
            var orderNumber = string.Empty;
            var selectedProductFamily = string.Empty;
            Dictionary<string, CombiSlotType> assignedAxes;
            // Captured before any reset, so the returned input shows whether a pending selection
            // was in effect, even if that selection fell back to the line module.
            var userSelectionOnBasetypeList = _userSelectionOnBasetypeList;

            if (_userSelectionOnBasetypeList)
            {
                // Example: a pending "AB123" is used as given. A pending null with an empty
                // preselection gives a null order number and an empty product family. A pending
                // null without that flag falls back to the line module.
                if (!string.IsNullOrEmpty(_orderNumber) || _isPreSelectedOrderNumberEmpty)
                {
                    orderNumber = _orderNumber;

                    _userSelectionOnBasetypeList = false;

                    // The map from the pending slots is keyed by selected axis id; ToDictionary
                    // throws if two slots carry the same axis id.
                    assignedAxes = _tempSlotAssignedAxisIds.ToDictionary(x => x.SelectedAxisId, value => value.Type);
                }
                else
                {
                    orderNumber = _lineModule?.GetSelectedBaseTypeOrderNumber();
                    selectedProductFamily = _lineModule?.GetSelectedBaseTypeProductFamily();
                    assignedAxes = _lineModule?.GetAssignedAxes();
                }
            }
            else
            {
                orderNumber = _lineModule?.GetSelectedBaseTypeOrderNumber();
                selectedProductFamily = _lineModule?.GetSelectedBaseTypeProductFamily();
                assignedAxes = _lineModule?.GetAssignedAxes();
            }

            var lineModuleData = _lineModuleDataFactory.GetLineModuleData();

            IConfigInputBuilder optionsInputBuilder = null;
            var currentCulture = _globalization.GetCurrentCulture();

            // An options builder is made only when a line module exists and options are
            // considered; otherwise null is passed on.
            if (_lineModule != null && _considerOptions)
            {
                optionsInputBuilder = _lineModuleConfigInputBuilderFactory
                    .GetCombiLineModuleInputBuilder(_lineModule.Id, _orderNumbers, null, currentCulture);
            }

            var dcLinkDataInput = _dcLinkForLineModuleFactory?.GetDcLinkDataInput(_dcLink.Id);

            // With no DC link data input, the axis id list is empty rather than null.
            var assignedAxisIds = dcLinkDataInput?.AssignedAxisIds.ToArray() ?? Array.Empty<string>();

            var cableDataForMotorModuleProvider = _cableDataForLineModuleFactory?
                  .GetCableDataProviderForLineModule(assignedAxisIds);

            var lineModuleInitialSelectionSettings = _motorModuleDataForLineModuleCombiFactory
                .GetMoMoDataForLineModuleCombi(assignedAxisIds, assignedAxes);

            var internalAxesMOPortSelInParam = new Dictionary<CombiSlotId, CombiMotorModuleDetailsInput>();
            var externalAxesMOPortSelInParam = new Dictionary<CombiSlotId, MotorModuleCalculationsInput>();

            ICpuPulseFrequencyLimitForConverter cpuPulseFrequencyLimit = null;

            // Entries with null settings are skipped. The pulse frequency comes from the pending
            // slot whose selected axis id matches, and it is null when no slot matches.
            foreach (var (combiSlotId, mopps) in _internalAxes)
            {
                if (mopps != null)
                {
                    int? selectedPulseFrequency = _tempSlotAssignedAxisIds.FirstOrDefault(x => x.SelectedAxisId == combiSlotId.AxisId)?.SelectedPulseFrequency;

                    internalAxesMOPortSelInParam.Add(combiSlotId, _motorModuleDetailsInputHelper.GetMotorModuleDetailsInputForInternalAxis(
                        combiSlotId, _considerLowOutputFrequency, selectedPulseFrequency, mopps, _considerOptions));

                }
            }
                
            // Each non-null expansion entry overwrites cpuPulseFrequencyLimit, so the limit passed
            // on is that of the last expansion axis visited, or null when there is none. Entries
            // whose details input is null are left out.
            foreach (var (combiSlotId , mopps) in _expansionAxes)
            {
                if (mopps != null)
                {
                    var iaxis = _project.GetAxis(combiSlotId.AxisId);

                    cpuPulseFrequencyLimit = _cpuPulseFrequencyLimitForConverterFactory.GetCpuPulseFrequencyLimitForConverter(iaxis.Id);

                    var detailsInput = _motorModuleDetailsInputHelper.GetMotorModuleDetailsInputForExpansionAxis(combiSlotId, mopps, _considerOptions);

                    if (detailsInput != null)
                    {
                        externalAxesMOPortSelInParam.Add(combiSlotId, detailsInput);
                    }
                }
            }

            // One-shot reset: the next call uses the line module again unless a new selection
            // arrives, and options are considered again.
            _userSelectionOnBasetypeList = false;
            _considerOptions = true;

            // Read and cleared together, so a base type change is reported in one input only.
            var baseTypeChanged = _baseTypeChanged;
            _baseTypeChanged = false;
            var axisValidationInput = new AxisValidationInputForDetails(
                internalAxesMOPortSelInParam,
                externalAxesMOPortSelInParam,
                cpuPulseFrequencyLimit);

            // Both fixed flags are passed as true. Without a line module the parallel connection
            // count defaults to 1.
            return new GetLineModuleDetailsInput(orderNumber, lineModuleData, selectedProductFamily,
                    optionsInputBuilder, dcLinkDataInput, cableDataForMotorModuleProvider, userSelectionOnBasetypeList,
                    assignedAxes, true, true, lineModuleInitialSelectionSettings,
                    axisValidationInput, baseTypeChanged, cpuPulseFrequencyLimit, _lineModule?.GetNumberOfParallelConnections() ?? 1);
        }
        /// <summary>
        /// Only the presence of slot assignments is checked; the order number and axis maps are
        /// not.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            return _tempSlotAssignedAxisIds != null ? ValidationState.Valid : ValidationState.Waiting;
        }
        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }
        /// <summary>
        /// Progress is ignored by this strategy.
        /// </summary>
        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceResult(GetLineModuleDetailsResult result)
        {
            Result = result;
        }

        /// <summary>
        /// This strategy subscribes to no events; input changes come only through
        /// SetOrderNumberToShowDetails.
        /// </summary>
        public void RegisterForEvents()
        {
        }

        public void UnregisterFromEvents()
        {
        }
        /// <summary>
        /// Example: "AB-12-3" is stored as "AB123". All arguments replace earlier ones, and the
        /// selection is marked pending before InputChanged is raised.
        /// </summary>
        public void SetOrderNumberToShowDetails(bool isPreSelectedOrderNumberEmpty, string orderNumber,  
            Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers orderNumbers, bool considerOptions,
            CombiAssignmentSlot[] tempSlotAssignedAxisSlots, IDictionary<CombiSlotId, MotorModulePortfolioSelectionSettings> internalAxes,
            IDictionary<CombiSlotId, MotorModulePortfolioSelectionSettings> expansionAxes, bool baseTypeChanged, bool considerLowOutputFrequency)
        {
            _isPreSelectedOrderNumberEmpty = isPreSelectedOrderNumberEmpty;
            _orderNumber = orderNumber?.Replace("-", string.Empty);
            _orderNumbers = orderNumbers;
            _userSelectionOnBasetypeList = true;
            _considerOptions = considerOptions;
            _tempSlotAssignedAxisIds = tempSlotAssignedAxisSlots;
            _internalAxes = internalAxes;
            _expansionAxes = expansionAxes;
            _baseTypeChanged = baseTypeChanged;
            _considerLowOutputFrequency = considerLowOutputFrequency;
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
