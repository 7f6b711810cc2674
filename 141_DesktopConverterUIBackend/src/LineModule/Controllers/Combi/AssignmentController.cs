/*
 * Coordinates choosing a Combi base type and assigning drive axes to its six slots: spindle, three
 * feeds and two expansions. Setting SelectedCombi or calling InitServices starts a configuration
 * run. When that run succeeds, SetOrderNumberToShowDetails asks the details strategy for results
 * using the axes currently in the slots. Each details result refreshes the selected combi, the
 * slot series ids and the pulse frequencies, and raises DetailsResultChanged. An
 * axis-assignment-order result fills the slots by position. Initialize must run first because it
 * attaches the result and state handlers, Deinitialize detaches them, and SaveCombiData writes
 * everything back to the line module.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Combi;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisAssignmentOrder;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;

#endregion

namespace Desktop.Converter.UI.Backend.LineModule.Controllers.Combi
{
    public class AssignmentController : IController
    {
        private readonly CombiProductFilterController _productFilterController;
        private readonly CombiDimSpecsController _dimSpecsController;
        private readonly IDCLink _dcLink;
        private readonly ILineModule _lineModule;
        private readonly IProject _project;
        private readonly ISizerGlobalization _globalization;
        private readonly IDcLinkVoltageCalculatorFactory _dcLinkVoltageCalculatorFactory;
        private readonly ICommonAxisTransformController _axisTransformController;
        private readonly IMotorModulePortfolioSelectionSettingsProvider _modulePortfolioSelectionSettingsProvider;

        /// <summary>
        /// Set by SetOrderNumberToShowDetails. While it is true, details results leave the selected
        /// combi and slot series ids unchanged, and the flag travels to listeners in
        /// DetailsResultChangedEventArgs.
        /// </summary>
        private bool _isHighlighting;

        /// <summary>
        /// Runs the start-configuration service. This controller drives it through
        /// _startConfigurationControllerStrategy and reacts to that strategy's events.
        /// </summary>
        private readonly ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>
            _startConfigurationControllerStateMachine;

        private readonly StartConfigurationLineModuleControllerStrategy _startConfigurationControllerStrategy;

        private readonly ControllerStateMachine<ISS_GetAxisAssignmentOrder, AxisAssignmentOrderInput, AxisAssignmentOrderResult>
            _getAxisAssignmentOrderControllerStateMachine;

        private readonly GetAxisAssignmentOrderControllerStrategy _getAxisAssignmentOrderControllerStrategy;

        private readonly ControllerStateMachine< ISS_GetLineModuleDetails, GetLineModuleDetailsInput, GetLineModuleDetailsResult>
            _detailsControllerStateMachine;

        private readonly ControllerStrategies.Combi.DetailsControllerStrategy _detailsControllerStrategy;

        /// <summary>
        /// True only when the line module was already Combi at construction, so the first details
        /// result seeds both the selected and the saved combi.
        /// </summary>
        private bool _initNeeded;
        /// <summary>
        /// The combi last written by SaveCombiData. It is passed next to _selectedCombi so the line
        /// module receives both the old and the new base type.
        /// </summary>
        private CombiBaseTypeData _currentCombi;
        /// <summary>
        /// Fallback order number used whenever SelectedCombi is null.
        /// </summary>
        private string _preSelectedOrderNumber;

        private CombiBaseTypeData _selectedCombi;

        public string PreSelectedOrderNumber
        {
            get => _preSelectedOrderNumber;
            private set => _preSelectedOrderNumber = value;
        }

        /// <summary>
        /// Setting this also replaces PreSelectedOrderNumber, which becomes null when the value is
        /// null, and immediately restarts the start-configuration run for the new order number.
        /// </summary>
        public CombiBaseTypeData SelectedCombi
        {
            get => _selectedCombi;
            set
            {
                _selectedCombi = value;
                PreSelectedOrderNumber = value?.OrderNumber;
                StartServices();
            }
        }

        /// <summary>
        /// Replaced on every start-configuration result and cleared when that result is null.
        /// </summary>
        public IConfiguration Configuration { get; private set; }

        public GetPulseFrequencyDataResult PulseFrequencyDataResult { get; private set; }
        public GetLineModuleDetailsResult DetailsResult { get; private set; }

        /// <summary>
        /// Pairs of axis id and axis name for every axis assigned to the DC link, followed by one
        /// entry with an empty id that represents an unassigned slot.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> AssignedAxes { get; private set; }

        /// <summary>
        /// Holds the six slots in the order spindle, feed 1 to 3, expansion 1 and 2.
        /// OnGetAxisAssignmentOrderResultChanged assigns axis ids by index, so this order decides
        /// which slot receives which ordered axis.
        /// </summary>
        public IList<CombiAssignmentSlot> TempSlots { get; }

        public CombiAssignmentSlot Spindle { get; }
        public CombiAssignmentSlot Feed1 { get; }
        public CombiAssignmentSlot Feed2 { get; }
        public CombiAssignmentSlot Feed3 { get; }
        public CombiAssignmentSlot Ext1 { get; }
        public CombiAssignmentSlot Ext2 { get; }

        public event BaseDetailsControllerStrategy<GetLineModuleDetailsInput, GetLineModuleDetailsResult>.ControllerStrategyStateEventHandler
            DetailsStateChanged;

        public event EventHandler DetailsResultChanged;
        public event EventHandler SelectionStateChanged;
        public event EventHandler AxisAssignmentOrderResultChanged;
        public event EventHandler AssignmentInputChanged;
        public event EventHandler SelectedAxisIdsChanged;

        /// <summary>
        /// Wires each of the three services to its strategy through a state machine and creates the
        /// fixed slots. Nothing runs until Initialize and InitServices are called.
        /// </summary>
        public AssignmentController(
            DetailsControllerStrategyParameters detailsControllerStrategyParameters,
            CombiProductFilterController productFilterController,
            CombiDimSpecsController dimSpecsController,
            IDCLink dcLink,
            IProject project,
            ILineModule lineModule,
            ISizerGlobalization globalization,
            ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
            IMotorModulePortfolioSelectionSettingsProvider modulePortfolioSelectionSettingsProvider,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService,
            ISS_GetAxisAssignmentOrder getAxisAssignmentOrderService,
            ISS_GetLineModuleDetails getLineModuleDetails,
            IDcLinkVoltageCalculatorFactory dcLinkVoltageCalculatorFactory,
            ILineModuleDataFactory lineModuleDataFactory,
            IMotorModuleDataFactory motorModuleDataFactory,
            IConverterDimensioningCalculatorFactory converterDimensioningCalculatorFactory,
            IMotorDataForLineModuleFactory motorDataForLineModuleFactory,
            ICommonAxisTransformController axisTransformController,
            ISizerLogger logger)
        {
            _productFilterController = productFilterController;
            _dimSpecsController = dimSpecsController;
            _dcLink = dcLink;
            _project = project;
            _lineModule = lineModule;
            _globalization = globalization;

            _modulePortfolioSelectionSettingsProvider = modulePortfolioSelectionSettingsProvider;
            _dcLinkVoltageCalculatorFactory = dcLinkVoltageCalculatorFactory;
            _axisTransformController = axisTransformController;

            _startConfigurationControllerStrategy =
                new StartConfigurationLineModuleControllerStrategy(lineModule, lineModuleConfigInputBuilderFactory, globalization.GetCurrentCulture());
            _startConfigurationControllerStateMachine =
                new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput,
                    StartConfigurationResult>(startConfigurationService, _startConfigurationControllerStrategy, logger);
            _getAxisAssignmentOrderControllerStrategy = new GetAxisAssignmentOrderControllerStrategy(
                dcLink,
                lineModuleDataFactory,
                motorModuleDataFactory,
                converterDimensioningCalculatorFactory,
                motorDataForLineModuleFactory);
            _getAxisAssignmentOrderControllerStateMachine =
                new ControllerStateMachine<ISS_GetAxisAssignmentOrder, AxisAssignmentOrderInput, AxisAssignmentOrderResult>(
                    getAxisAssignmentOrderService
                    , _getAxisAssignmentOrderControllerStrategy
                    , logger);
            _detailsControllerStrategy = new ControllerStrategies.Combi.DetailsControllerStrategy(detailsControllerStrategyParameters);
            _detailsControllerStateMachine =
                new ControllerStateMachine<ISS_GetLineModuleDetails, GetLineModuleDetailsInput, GetLineModuleDetailsResult>(
                    getLineModuleDetails
                    , _detailsControllerStrategy
                    , logger);

            // An existing Combi line module supplies the primary product's order number as the
            // preselection, and the first details result is marked for adoption as the current
            // combi.
            if (_lineModule.GetTypeOfConstruction() == TypeOfConstruction.Combi)
            {
                PreSelectedOrderNumber = _lineModule.GetArticles().FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct).OrderNumber;
                _initNeeded = true;
            }

            AssignedAxes = new List<KeyValuePair<string, string>>();

            Spindle = new CombiAssignmentSlot { Type = CombiSlotType.Spindle };
            Feed1 = new CombiAssignmentSlot { Type = CombiSlotType.Feed1 };
            Feed2 = new CombiAssignmentSlot { Type = CombiSlotType.Feed2 };
            Feed3 = new CombiAssignmentSlot { Type = CombiSlotType.Feed3 };
            Ext1 = new CombiAssignmentSlot { Type = CombiSlotType.Expansion1 };
            Ext2 = new CombiAssignmentSlot { Type = CombiSlotType.Expansion2 };
            // Holds the same instances as the named slot properties, so changes made through
            // either path are visible in both.
            TempSlots = new List<CombiAssignmentSlot> {
                Spindle, Feed1, Feed2, Feed3,
                Ext1, Ext2};
        }

        /// <summary>
        /// Fills the axis list first and attaches the handlers before the state machines start, so
        /// no result is raised without a listener. Persisted slot assignments are then copied into
        /// the temporary slots.
        /// </summary>
        public void Initialize()
        {
            UpdateAssignedAxes();

            _startConfigurationControllerStrategy.StateChanged += OnStartConfigStateChanged;
            _detailsControllerStrategy.StateChanged += OnGetDetailsStateChanged;
            _startConfigurationControllerStrategy.ResultChanged += OnGetConfigurationResultChanged;
            _detailsControllerStrategy.ResultChanged += OnGetDetailsResultChanged;
            _getAxisAssignmentOrderControllerStrategy.ResultChanged += OnGetAxisAssignmentOrderResultChanged;

            _startConfigurationControllerStateMachine.Initialize();
            _detailsControllerStateMachine.Initialize();
            _getAxisAssignmentOrderControllerStateMachine.Initialize();

            if (_lineModule.HasPersistedCombiAssignmentSlots())
            {
                UpdateTemporaryCombiAssignmentSlots();
            }
        }

        /// <summary>
        /// Detaches exactly the handlers that Initialize attached, then stops the three state
        /// machines.
        /// </summary>
        public void Deinitialize()
        {
            _startConfigurationControllerStrategy.StateChanged -= OnStartConfigStateChanged;
            _detailsControllerStrategy.StateChanged -= OnGetDetailsStateChanged;
            _startConfigurationControllerStrategy.ResultChanged -= OnGetConfigurationResultChanged;
            _detailsControllerStrategy.ResultChanged -= OnGetDetailsResultChanged;
            _getAxisAssignmentOrderControllerStrategy.ResultChanged -= OnGetAxisAssignmentOrderResultChanged;

            _startConfigurationControllerStateMachine.Deinitialize();
            _getAxisAssignmentOrderControllerStateMachine.Deinitialize();
            _detailsControllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Uses the selected combi's order number, falling back to the preselected one, which may
        /// be null.
        /// </summary>
        private void StartServices()
        {
            _startConfigurationControllerStrategy.RaiseStartConfiguration(SelectedCombi?.OrderNumber ?? PreSelectedOrderNumber);
        }

        /// <summary>
        /// Always starts the configuration run. When nothing is persisted and no order number is
        /// preselected, it also requests a default axis order for the slots.
        /// </summary>
        public void InitServices()
        {
            _startConfigurationControllerStrategy.RaiseStartConfiguration(SelectedCombi?.OrderNumber ?? PreSelectedOrderNumber);

            if (!_lineModule.HasPersistedCombiAssignmentSlots() && string.IsNullOrWhiteSpace(PreSelectedOrderNumber))
            {
                RenewTemporaryDefaultAssignments();
            }
        }

        /// <summary>
        /// A failure is passed on as SelectionStateChanged and ends there. A success requests
        /// details for the primary order number of the Configuration last stored by
        /// OnGetConfigurationResultChanged. Other states are ignored.
        /// </summary>
        private void OnStartConfigStateChanged(object sender, EventArgs e)
        {
            var xState = _startConfigurationControllerStrategy.ServiceState;

            switch (xState)
            {
                case SearchServiceState.ServiceFailed:
                {
                    SelectionStateChanged?.Invoke(this, new ControllerStrategyEventArgs(xState));
                    return;
                }

                case SearchServiceState.ServiceSucceeded:
                {
                    // The counter starts at 3. Successive successes take it to 2, 1 and then 0, so
                    // only the third success and every later one passes baseTypeChanged as true.
                    if (_startConfigInitCounter > 0)
                        _startConfigInitCounter--;

                    SetOrderNumberToShowDetails(Configuration?.OrderNumbers?.PrimaryOrderNumber, false, _startConfigInitCounter == 0);
                    break;
                }
            }
        }

        /// <summary>
        /// Counts the start-configuration successes that are treated as not changing the base type.
        /// It is decremented only while it is above zero.
        /// </summary>
        private int _startConfigInitCounter = 3;

        /// <summary>
        /// Success and failure are also reported as SelectionStateChanged. Every state change is
        /// forwarded with the strategy as sender; the arguments become null if they are not
        /// ControllerStrategyEventArgs.
        /// </summary>
        private void OnGetDetailsStateChanged(object sender, EventArgs e)
        {
            var xState = _detailsControllerStrategy.State;
            switch (xState)
            {
                case SearchServiceState.ServiceSucceeded:
                {
                    SelectionStateChanged?.Invoke(this, new ControllerStrategyEventArgs(xState));
                    break;
                }
                case SearchServiceState.ServiceFailed:
                {
                    SelectionStateChanged?.Invoke(this, new ControllerStrategyEventArgs(xState));
                    break;
                }
            }

            DetailsStateChanged?.Invoke(sender, e as ControllerStrategyEventArgs);
        }

        private void OnGetConfigurationResultChanged(object sender, EventArgs e)
        {
            // Ignores senders of any other type so that only the start-configuration strategy can
            // replace Configuration.
            if (sender is not StartConfigurationLineModuleControllerStrategy xStrategy)
            {
                return;
            }

            Configuration = xStrategy.Result?.Configuration;
        }

        /// <summary>
        /// Stores the details and pulse data, optionally adopts the combi, refreshes the series ids
        /// unless highlighting is active, updates the slot pulse frequencies and then notifies
        /// listeners. Listeners therefore see fully updated slots.
        /// </summary>
        private void OnGetDetailsResultChanged(object sender, EventArgs e)
        {
            if (sender is not ControllerStrategies.Combi.DetailsControllerStrategy xStrategy)
            {
                return;
            }

            DetailsResult = xStrategy.Result;
            PulseFrequencyDataResult = xStrategy.Result.PulseFrequencyDataResult;

            // This is null when the result's base type is not a Combi.
            var xCombi = DetailsResult.BaseTypeData as CombiBaseTypeData;
            // The first result after construction becomes both the selected combi and the saved
            // combi, so a save without further changes keeps the same base type.
            if (_initNeeded)
            {
                _selectedCombi = xCombi;
                _currentCombi = xCombi;
                _initNeeded = false;
            }

            if (!_isHighlighting)
            {
                // Fills the selection only when none exists, so an explicit SelectedCombi is not
                // overwritten by a later result.
                _selectedCombi ??= xCombi;
                SetSeriesIds();
            }

            UpdatePulseFreqForSlots(xStrategy.Result.AxisValidationResult, PulseFrequencyDataResult);

            DetailsResultChanged?.Invoke(this, new DetailsResultChangedEventArgs(_isHighlighting));
        }

        /// <summary>
        /// Does nothing unless both inputs exist. Only the four internal slots get pulse data:
        /// motor modules 1 to 4 map to spindle and feeds 1 to 3, and the expansion slots are left
        /// as they were.
        /// </summary>
        private void UpdatePulseFreqForSlots(AxisValidationResult result, GetPulseFrequencyDataResult pulseFrequencyDataResult)
        {
            if (result == null || pulseFrequencyDataResult == null)
            {
                return;
            }

            UpdatePulseFreqForSlot(result, CombiSlotType.Spindle, pulseFrequencyDataResult.MotorModule1PulseFrequencyData);
            UpdatePulseFreqForSlot(result, CombiSlotType.Feed1, pulseFrequencyDataResult.MotorModule2PulseFrequencyData);
            UpdatePulseFreqForSlot(result, CombiSlotType.Feed2, pulseFrequencyDataResult.MotorModule3PulseFrequencyData);
            UpdatePulseFreqForSlot(result, CombiSlotType.Feed3, pulseFrequencyDataResult.MotorModule4PulseFrequencyData);
        }

        /// <summary>
        /// Sets the selected frequency whenever pulse data exists, even if no axis result matches
        /// the slot. The available frequencies and the support flag change only when the validation
        /// result holds an entry for this slot type.
        /// </summary>
        private void UpdatePulseFreqForSlot(AxisValidationResult result, CombiSlotType slotType, Shared.Converter.ApplicationServices.LineModule.Combi.Common.PulseFrequencyData pulseFrequencyData)
        {
            // First cannot fail here because TempSlots holds one slot of every type passed in by
            // UpdatePulseFreqForSlots.
            CombiAssignmentSlot assignmentSlot = TempSlots.First(x => x.Type == slotType);
            if (pulseFrequencyData != null)
            {
                assignmentSlot.SelectedPulseFrequency = pulseFrequencyData.SelectedPulseFrequency;
            }

            var selectedAxisResult = GetDetailsResultForSlot(result, slotType);

            if (selectedAxisResult == null)
            {
                return;
            }

            assignmentSlot.AvailablePulseFrequencies = selectedAxisResult.ConverterPulseFrequencyData.AvailablePulseFrequencies.ToArray();
            // A pulse-frequency status of Warning still counts as supported. Any other status, or
            // a missing base type, counts as unsupported.
            assignmentSlot.IsPulseFrequencySupported = selectedAxisResult.BaseTypeData?.DimensioningStatus.PulseFrequency.Ok_Applicability is
                ValidationResult.Ok
                or ValidationResult.Warning;
        }

        /// <summary>
        /// When no entry has this slot type, FirstOrDefault yields a default pair whose Value is
        /// null, and the caller treats that as no result.
        /// </summary>
        private GetCombiMotorModuleDetailsResult GetDetailsResultForSlot(AxisValidationResult result, CombiSlotType slotType)
        {
            return result.Axes.FirstOrDefault(x => x.Key.Type == slotType).Value;
        }

        /// <summary>
        /// The internal slots take the series ids of combination modules 1 to 4. Module 4 is read
        /// null-safely. Both expansion slots take the combi's own series id, and every id becomes
        /// null when no combi is selected.
        /// </summary>
        private void SetSeriesIds()
        {
            Spindle.SeriesId = SelectedCombi?.CombinationsData?.CombiMotorModule1.SeriesId;
            Feed1.SeriesId = SelectedCombi?.CombinationsData?.CombiMotorModule2.SeriesId;
            Feed2.SeriesId = SelectedCombi?.CombinationsData?.CombiMotorModule3.SeriesId;
            Feed3.SeriesId = SelectedCombi?.CombinationsData?.CombiMotorModule4?.SeriesId;
            Ext1.SeriesId = SelectedCombi?.SeriesId;
            Ext2.SeriesId = SelectedCombi?.SeriesId;
        }

        private void OnGetAxisAssignmentOrderResultChanged(object sender, EventArgs e)
        {
            // An empty ordered list leaves the slots untouched. A null Result passes this check,
            // however, because null == false is false, and the loop then clears every slot to an
            // empty id.
            if (sender is not GetAxisAssignmentOrderControllerStrategy xStrategy || xStrategy.Result?.AssignedAxisIdsOrdered.Any() == false)
            {
                return;
            }

            // Assigns ids by position. For example, the ordered ids A and B put A into Spindle and
            // B into Feed1, and Feed2 through Ext2 get empty strings.
            for (var i = 0; i < TempSlots.Count; i++)
            {
                TempSlots[i].SelectedAxisId = xStrategy.Result?.AssignedAxisIdsOrdered.ElementAtOrDefault(i) ?? string.Empty;
            }

            AxisAssignmentOrderResultChanged?.Invoke(this, EventArgs.Empty);
            SelectedAxisIdsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Recalculates the DC link voltage and passes it together with both combis, the
        /// configuration, the slots, the filter settings, the combi axis transforms and the
        /// low-output-frequency setting. The selection then becomes the saved state for the next
        /// save.
        /// </summary>
        public void SaveCombiData()
        {
            double xNewVoltage = ReCalculateDcLinkVoltage();
            _lineModule.SetSelectedBaseTypeAndOptions4Combi(_selectedCombi, _currentCombi, Configuration, TempSlots,
                xNewVoltage, _productFilterController.GetActualProductFilterSettings(),
                TransformAxesToCombi(), _dimSpecsController?.ConsiderLowOutputFrequency == true);
            _currentCombi = _selectedCombi;
        }

        /// <summary>
        /// Returns without doing anything while start configuration is pending, running or failed,
        /// because details depend on its Configuration. Otherwise each slot with an axis gets its
        /// portfolio settings, split into internal and external slots by slot type.
        /// </summary>
        public void SetOrderNumberToShowDetails(string orderNumber, bool isHighlighting, bool baseTypeChanged)
        {
            SearchServiceState state = _startConfigurationControllerStrategy.ServiceState;
            if (state is SearchServiceState.Pending or SearchServiceState.ServiceIsRunning or SearchServiceState.ServiceFailed)
            {
                return;
            }

            _isHighlighting = isHighlighting;

            var internalPortfolioSelectionSettingsBySlotId = new Dictionary<CombiSlotId, MotorModulePortfolioSelectionSettings>();
            var externalPortfolioSelectionSettingsBySlotId = new Dictionary<CombiSlotId, MotorModulePortfolioSelectionSettings>();

            foreach (var checkedSlot in TempSlots.Where(x => !string.IsNullOrEmpty(x.SelectedAxisId)).ToArray())
            {
                var slotId = new CombiSlotId(checkedSlot.Type, checkedSlot.SelectedAxisId);

                if (checkedSlot.Type.IsInternal())
                {
                    internalPortfolioSelectionSettingsBySlotId.Add(slotId,
                        _modulePortfolioSelectionSettingsProvider.GetPortfolioSelectionSettings(slotId.AxisId));
                }
                else
                {
                    externalPortfolioSelectionSettingsBySlotId.Add(slotId,
                        _modulePortfolioSelectionSettingsProvider.GetPortfolioSelectionSettings(slotId.AxisId));
                }
            }

            // The first argument is true when there is no preselected order number. The negated
            // highlighting flag is passed on, and only slots that hold an axis are sent.
            _detailsControllerStrategy.SetOrderNumberToShowDetails(string.IsNullOrEmpty(PreSelectedOrderNumber), orderNumber,
                Configuration?.OrderNumbers, !isHighlighting, TempSlots.Where(x => !string.IsNullOrEmpty(x.SelectedAxisId)).ToArray(),
                internalPortfolioSelectionSettingsBySlotId, externalPortfolioSelectionSettingsBySlotId, baseTypeChanged,
                _dimSpecsController.ConsiderLowOutputFrequency);
        }

        /// <summary>
        /// With a selected combi, details are requested for its order number without highlighting.
        /// Without one, they are requested with a null order number in highlighting mode, which
        /// keeps the selected combi and series ids unchanged.
        /// </summary>
        public void NotifyAssignmentInputChanged()
        {
            AssignmentInputChanged?.Invoke(this, EventArgs.Empty);
            if (SelectedCombi is not null)
            {
                SetOrderNumberToShowDetails(SelectedCombi.OrderNumber, false, false);
                return;
            }

            SetOrderNumberToShowDetails(null, true, false);
        }

        /// <summary>
        /// Keeps axis ids unique across slots. If Spindle held A and Feed1 held B, and the user
        /// sets Spindle to B with previous id A, then Feed1 receives A. Choosing the empty entry
        /// never swaps, so several slots may stay empty.
        /// </summary>
        public void SwapTemporaryCombiAssignmentSlots(CombiAssignmentSlot currentSlot, string previousSelectedAxisId)
        {
            if (string.IsNullOrEmpty(currentSlot.SelectedAxisId))
            {
                return;
            }

            var slotToSwap = TempSlots.FirstOrDefault(x => x.SelectedAxisId == currentSlot.SelectedAxisId && x.Type != currentSlot.Type);
            if (slotToSwap is null)
            {
                return;
            }

            slotToSwap.SelectedAxisId = previousSelectedAxisId;
            SelectedAxisIdsChanged?.Invoke(this, new CombiAssignmentSlotSwapEventArgs(slotToSwap.Type));
        }

        /// <summary>
        /// Asks for a fresh default axis order. Its result overwrites all slot axis ids in
        /// OnGetAxisAssignmentOrderResultChanged.
        /// </summary>
        public void RenewTemporaryDefaultAssignments()
        {
            _getAxisAssignmentOrderControllerStrategy.RaiseService(SelectedCombi?.OrderNumber ?? PreSelectedOrderNumber);
        }

        /// <summary>
        /// Looks up each DC-link axis in the project to pair its id with its display name.
        /// </summary>
        private void UpdateAssignedAxes()
        {
            var xResult = new List<KeyValuePair<string, string>>();
            foreach (var xAxisId in _dcLink.GetAssignedAxes())
            {
                var xAxis = _project.GetAxis(xAxisId);
                xResult.Add(new KeyValuePair<string, string>(xAxis.Id, xAxis.Name));
            }

            // The empty key of this entry matches the empty SelectedAxisId that unassigned slots
            // carry.
            var xEmptyText = "<" + _globalization.GetTranslatedText("Sizer_ID_LineModule_Combi_Empty", true) + ">";
            xResult.Add(new KeyValuePair<string, string>(string.Empty, xEmptyText));

            AssignedAxes = xResult;
        }

        /// <summary>
        /// For each DC-link axis, copies the series id, the axis id and the selected pulse
        /// frequency from its persisted slot into the temporary slot of the same type. An axis
        /// without a persisted slot finds no match and is skipped.
        /// </summary>
        private void UpdateTemporaryCombiAssignmentSlots()
        {
            foreach (string axisId in _dcLink.GetAssignedAxes())
            {
                CombiAssignmentSlot persistedSlot = _lineModule.GetPersistedCombiAssignmentSlot(axisId);
                CombiAssignmentSlot tempSlot = TempSlots.FirstOrDefault(x => x.Type == persistedSlot?.Type);
                if (tempSlot != null)
                {
                    tempSlot.SeriesId = persistedSlot.SeriesId;
                    tempSlot.SelectedAxisId = persistedSlot.SelectedAxisId;
                    tempSlot.SelectedPulseFrequency = persistedSlot.SelectedPulseFrequency;
                }
            }
        }

        /// <summary>
        /// Picks the calculator by the first assigned axis id, which is null when no axes are
        /// assigned, and always calculates for multi-axis drive, a Smart line module and active
        /// regulation mode.
        /// </summary>
        private double ReCalculateDcLinkVoltage()
        {
            string xFirstAssignedAxisId = _dcLink.GetAssignedAxes().FirstOrDefault();

            return _dcLinkVoltageCalculatorFactory.GetCalculator(xFirstAssignedAxisId)
                .CalculateDcLinkVoltage(AxisDriveType.MultiAxis, global::Shared.Common.DomainModel.Commons.Enums.LineModule.Smart,
                    AlmRegulationMode.Active);
        }

        /// <summary>
        /// Collects the non-blank slot axis ids in slot order and returns an empty list without
        /// calling the transform controller when there are none.
        /// </summary>
        private IReadOnlyList<AxisTransformResult> TransformAxesToCombi()
        {
            var axisIds = TempSlots
                .Select(s => s.SelectedAxisId)
                .Where(id => !string.IsNullOrWhiteSpace(id))
                .ToArray();

            if (axisIds.Length == 0)
            {
                return Array.Empty<AxisTransformResult>();
            }

            return _axisTransformController.TransformToCombi(axisIds);
        }
    }
}
