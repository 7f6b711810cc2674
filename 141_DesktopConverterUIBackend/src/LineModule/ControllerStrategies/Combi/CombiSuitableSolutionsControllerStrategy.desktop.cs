/*
 * Builds the input for a search for suitable combi line modules and holds the search result.
 * RaiseService stores the filter settings, slot assignments, internal and expansion axis settings
 * and the low-output-frequency flag, then calls OnRelevantInputChanged. GetInputData combines
 * those stored values with project, DC link and line module data into one
 * FindSuitableLineModulesInput. RaiseService must run before GetInputData, because GetInputData
 * enumerates the slot array and both axis dictionaries, which stay null until then. Results return
 * through SetSearchServiceResult, and Result and ActiveFilterCount each raise their own change
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Combi
{
    /// <summary>
    /// Strategy that turns the stored combi selection into a FindSuitableLineModulesInput and
    /// exposes the matching result to listeners.
    /// </summary>
    public class CombiSuitableSolutionsControllerStrategy : BaseSuitableSolutionsControllerStrategy, IControllerStrategy<FindSuitableLineModulesInput, FindSuitableLineModulesResult>
    {
        #region ---------------------------------- PRIVATE FIELDS ------------------------------------
        private readonly IReadOnlyProject _project;
        private readonly IReadOnlyDCLink _dcLink;
        private readonly IReadOnlyLineModule _lineModule;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;
        private readonly IMotorModuleDataForLineModuleCombiFactory _motorModuleDataForLineModuleCombiFactory;
        private readonly ICpuPulseFrequencyLimitForConverterFactory _cpuPulseFrequencyLimitForConverterFactory;
        private readonly MotorModuleDetailsInputHelper _motorModuleDetailsInputHelper;

        /// <summary>
        /// Backing field for Result; written only through the Result setter so that ResultChanged
        /// fires.
        /// </summary>
        private FindSuitableLineModulesResult _result;

        /// <summary>
        /// Backing field for ActiveFilterCount; GetInputData recomputes it from the effective
        /// filter settings on every call.
        /// </summary>
        private int _activeFilterCount;
        /// <summary>
        /// Null until RaiseService stores a value; while it is null, GetInputData falls back to the
        /// line module's own combi filter settings.
        /// </summary>
        private ProductFilterSettings _combiFilterSettings;
        /// <summary>
        /// Slot assignments from RaiseService, converted twice per GetInputData call into a map
        /// from SelectedAxisId to Type; two slots with the same SelectedAxisId would make
        /// ToDictionary throw.
        /// </summary>
        private CombiAssignmentSlot[] _tempSlotAssignedAxisInfo;
        /// <summary>
        /// Settings for internal axes per slot; entries with null settings are skipped when inputs
        /// are built.
        /// </summary>
        private IDictionary<CombiSlotId, MotorModulePortfolioSelectionSettings> _internalAxes;
        /// <summary>
        /// Settings for expansion axes per slot; null entries are skipped just as for internal
        /// axes.
        /// </summary>
        private IDictionary<CombiSlotId, MotorModulePortfolioSelectionSettings> _expansionAxes;
        /// <summary>
        /// Passed to the helper for internal axes only; expansion axes do not receive it.
        /// </summary>
        private bool _considerLowOutputFrequency;

        #endregion

        #region ---------------------------------- PUBLIC FIELDS -------------------------------------

        public event EventHandler ResultChanged;

        /// <summary>
        /// Current search result; assignment raises ResultChanged even when the same object is set
        /// again.
        /// </summary>
        public FindSuitableLineModulesResult Result
        {
            get { return _result; }
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ActiveFilterCountChanged;
        /// <summary>
        /// Number of active selection and range filters; its setter always raises
        /// ActiveFilterCountChanged, so GetInputData assigns it only when the count differs.
        /// </summary>
        public int ActiveFilterCount
        {
            get { return _activeFilterCount; }
            private set
            {
                _activeFilterCount = value;
                ActiveFilterCountChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region ---------------------------------- CONSTRUCTORS --------------------------------------

        /// <summary>
        /// Stores the collaborators used directly, and builds a MotorModuleDetailsInputHelper from
        /// the remaining factories and the globalization service, which are held only by that
        /// helper.
        /// </summary>
        public CombiSuitableSolutionsControllerStrategy(IReadOnlyProject project,
            IReadOnlyDCLink dcLink,
            ILineModule lineModule,
            ILineModuleDataFactory lineModuleDataFactory,
            IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
            IMotorModuleDataForLineModuleCombiFactory motorModuleDataForLineModuleCombiFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
            IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
            IMotorModuleDataForCombiFactory motorModuleDataForCombiFactory,
            ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory,
            ISizerGlobalization globalization)
        {
            _project = project;
            _dcLink = dcLink;
            _lineModule = lineModule;
            _lineModuleDataFactory = lineModuleDataFactory;
            _dcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
            _motorModuleDataForLineModuleCombiFactory = motorModuleDataForLineModuleCombiFactory;
            _cpuPulseFrequencyLimitForConverterFactory = cpuPulseFrequencyLimitForConverterFactory;
            _motorModuleDetailsInputHelper = new MotorModuleDetailsInputHelper(project, motorData4ConverterDimensioningFactory, motorModuleDataForCombiFactory, configInputBuilderFactory,
                                                                                    dimensioningSpecificationsFactory, cpuPulseFrequencyLimitForConverterFactory, globalization);
        }

        #endregion

        #region ---------------------------------- METHODS -------------------------------------------

        /// <summary>
        /// Subscribes to nothing; inputs reach this strategy only through RaiseService.
        /// </summary>
        public override void RegisterForEvents()
        {
        }
        public override void UnregisterFromEvents()
        {
        }

        public FindSuitableLineModulesInput GetInputData()
        {
            // Stored settings take priority over the line module's, so settings from RaiseService
            // override the saved ones for this search.
            ProductFilterSettings combiProductFilterSettings = _combiFilterSettings ?? _lineModule.GetCombiFilterSettings();
            ILineModuleData lineModuleData = _lineModuleDataFactory.GetLineModuleDataForSuitableSolutions();

            // When neither source yields settings, null is passed for both filters.
            int currentActiveFilterCount = GetActiveFilterCount(combiProductFilterSettings?.SelectionFilter, combiProductFilterSettings?.RangeFilter);

            if(ActiveFilterCount != currentActiveFilterCount)
                ActiveFilterCount = currentActiveFilterCount;

            // With no DC link factory, dcLinkDataInput stays null, _dcLink.Id is not read, and the
            // next line falls back to an empty id array.
            DcLinkDataInput dcLinkDataInput = _dcLinkForLineModuleFactory?.GetDcLinkDataInput(_dcLink.Id);
            string[] assignedAxisIds = dcLinkDataInput?.AssignedAxisIds.ToArray() ?? [];
            // Gets combined motor module data for all axes assigned to the DC link, together with
            // each slot's axis id mapped to its slot type.
            IMotorModuleDataForLineModuleCombi motorModuleDataForLineModuleCombi = _motorModuleDataForLineModuleCombiFactory
                .GetMoMoDataForLineModuleCombi(assignedAxisIds, _tempSlotAssignedAxisInfo.ToDictionary(x => x.SelectedAxisId,
                                                                                                       y => y.Type));

            Dictionary<CombiSlotId, CombiMotorModuleDetailsInput> combiIntAxisInputs = [];
            Dictionary<CombiSlotId, MotorModuleCalculationsInput> combiExpAxisInputs = [];
            // Stays null unless an expansion axis with settings exists; otherwise it holds the
            // limit of the last such axis visited, because each loop pass overwrites it.
            ICpuPulseFrequencyLimitForConverter cpuPulseFrequencyLimitForConverter = null;

            foreach((CombiSlotId combiSlotId, MotorModulePortfolioSelectionSettings motorModulePortfolioSelectionSettings) in _internalAxes)
            {
                if(motorModulePortfolioSelectionSettings != null)
                {
                    // Finds the slot whose SelectedAxisId matches this axis; if none matches, the
                    // pulse frequency passed on is null.
                    CombiAssignmentSlot tempInternalAxes = _tempSlotAssignedAxisInfo.FirstOrDefault(x => x.SelectedAxisId == combiSlotId.AxisId);
                    int? selectedPulseFrequency = tempInternalAxes?.SelectedPulseFrequency;
                    // Keys come from a dictionary, so Add cannot meet a duplicate; the helper
                    // result is added even if it is null.
                    combiIntAxisInputs.Add(combiSlotId, _motorModuleDetailsInputHelper.GetMotorModuleDetailsInputForInternalAxis(combiSlotId, _considerLowOutputFrequency,
                                                                                                                                 selectedPulseFrequency, motorModulePortfolioSelectionSettings,
                                                                                                                                 true));
                }
            }

            foreach((CombiSlotId combiSlotId, MotorModulePortfolioSelectionSettings motorModulePortfolioSelectionSettings) in _expansionAxes)
            {
                if(motorModulePortfolioSelectionSettings != null)
                {
                    IReadOnlyAxis axis = _project?.GetAxis(combiSlotId.AxisId);
                    // Looks up the CPU pulse frequency limit by the project's axis id, and
                    // replaces any limit found for an earlier expansion axis.
                    cpuPulseFrequencyLimitForConverter = _cpuPulseFrequencyLimitForConverterFactory.GetCpuPulseFrequencyLimitForConverter(axis.Id);

                    MotorModuleCalculationsInput motorModuleCalculationsInput = _motorModuleDetailsInputHelper.GetMotorModuleDetailsInputForExpansionAxis(combiSlotId,
                                                                                                                                                         motorModulePortfolioSelectionSettings,
                                                                                                                                                         true);

                    // Unlike internal axes, a null calculation input is dropped, so the expansion
                    // map holds only axes the helper could compute.
                    if(motorModuleCalculationsInput != null)
                        combiExpAxisInputs.Add(combiSlotId, motorModuleCalculationsInput);
                }
            }

            // Bundles both per-slot maps with the single pulse frequency limit found above.
            AxisValidationInputForDetails combiData = new AxisValidationInputForDetails(combiIntAxisInputs, combiExpAxisInputs, cpuPulseFrequencyLimitForConverter);

            // Rebuilds the axis-id-to-slot-type map independently of the earlier one, and adds the
            // line module's parallel connection count and selected base type order number.
            return new FindSuitableLineModulesInput(lineModuleData, dcLinkDataInput, combiProductFilterSettings, true,
                                            _tempSlotAssignedAxisInfo.ToDictionary(x => x.SelectedAxisId,
                                                                                   y => y.Type),
                                            motorModuleDataForLineModuleCombi, combiData,
                                            _lineModule.GetNumberOfParallelConnections(), _lineModule.GetSelectedBaseTypeOrderNumber());
        }

        /// <summary>
        /// Checks only that slot assignments exist; the axis dictionaries and filter settings are
        /// not examined.
        /// </summary>
        public override ValidationState GetStateOfInputs()
        {
            if(_tempSlotAssignedAxisInfo != null)
                return ValidationState.Valid;

            return ValidationState.NotValid;
        }

        /// <summary>
        /// Entry point for the finished search; assigning Result notifies ResultChanged
        /// subscribers.
        /// </summary>
        public void SetSearchServiceResult(FindSuitableLineModulesResult result)
        {
            Result = result;
        }

        /// <summary>
        /// Replaces all stored search parameters in one call before triggering recalculation, so
        /// GetInputData never sees a mix of old and new values.
        /// </summary>
        public void RaiseService(ProductFilterSettings combiFilterSettings, CombiAssignmentSlot[] tempSlotAssignedAxisSlots,
                                 IDictionary<CombiSlotId, MotorModulePortfolioSelectionSettings> internalAxes,
                                 IDictionary<CombiSlotId, MotorModulePortfolioSelectionSettings> expansionAxes,
                                 bool considerLowOutputFrequency)
        {
            _combiFilterSettings = combiFilterSettings;
            _tempSlotAssignedAxisInfo = tempSlotAssignedAxisSlots;
            _internalAxes = internalAxes;
            _expansionAxes = expansionAxes;
            _considerLowOutputFrequency = considerLowOutputFrequency;
            // Signals the base strategy that inputs changed; every field this strategy reads is
            // assigned before this call.
            OnRelevantInputChanged(this, EventArgs.Empty);
        }

        #endregion
    }
}
