/*
 * Builds one ControlUnitAxisAssignmentInfo for each axis relevant to the current control unit.
 * These are first the axes in the scope of its control electronics group, then axes the unit holds
 * property containers for that lie outside that scope. For each axis, CreateAssignmentInfo gathers
 * axis data, DC link, owning control unit, extended properties, converter data and frequency-limit
 * results, and turns them into flags and grouping info. Grouping and "other CU" checks come from
 * DataCollectorBase and compare against the unit given to the constructor. Results are yielded
 * lazily, so the factories run only as the caller enumerates.
 */
using System.Collections.Generic;
using Shared.Common.UI.Resources;
using System.Linq;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.AssignmentValidation;
using Shared.CE.DomainServices.Assignment;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons.ControlElectronics;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using AxisDataForCU = Shared.Axis.DomainServices.IAxisDomainServicesImplementation.AxisDataForCU;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.Assignment
{
    /// <summary>
    /// Collects assignment data for axes (motor modules) within CU scope and assigned to this CU but out of CU scope.
    /// </summary>
    internal sealed class AxisDataCollector : DataCollectorBase
    {
        private readonly IAxisDataForCuFactory _axisDataForCuFactory;
        private readonly IDCLinkForCuDataFactory _dcLinkDataFactory;
        private readonly ISizerGlobalization _globalization;
        private readonly IConverterForControlUnitFactory _converterForControlUnitFactory;
        /// <summary>
        /// Built in the constructor from the project and the injected factories rather than
        /// injected itself; it turns raw axis properties into the extended form used for
        /// performance and function modules.
        /// </summary>
        private readonly ExtendedAxisPropertyContainerFactory _extendedAxisPropertiesFactory;
        private readonly ValidateDmmPerformanceCombination _performanceChecker;

        /// <summary>
        /// Shared group id, so every axis with neither a DC link nor a CUA lands in one common "not
        /// assigned to DC link" group.
        /// </summary>
        private const string NoDCLinkGroupId = "NoDCLinkGroupId";

        public AxisDataCollector(
            IReadOnlyProject project,
            IAxisDataForCuFactory axisDataForCuFactory,
            IDCLinkForCuDataFactory dcLinkDataFactory,
            ISizerGlobalization globalization,
            IReadonlyControlUnitAdapter controlUnit,
            IConverterForControlUnitFactory converterForControlUnitFactory
        )
            : base(project, controlUnit)
        {
            _axisDataForCuFactory = axisDataForCuFactory;
            _dcLinkDataFactory = dcLinkDataFactory;
            _globalization = globalization;
            _extendedAxisPropertiesFactory = new(project, axisDataForCuFactory, converterForControlUnitFactory);
            _performanceChecker = new();
            _converterForControlUnitFactory = converterForControlUnitFactory;
        }

        /// <summary>
        /// The axis list is materialized with ToArray before the first item is yielded, so both
        /// scope queries finish before any factory is called. If the unit has no parent group, the
        /// sequence is empty.
        /// </summary>
        public IEnumerable<ControlUnitAxisAssignmentInfo> Collect()
        {
            var relevantAxes = GetRelevantAxes().ToArray();
            foreach ((var axisId, var isInScope) in relevantAxes)
            {
                yield return CreateAssignmentInfo(axisId, isInScope);
            }
        }

        /// <summary>
        /// In-scope axes come first, flagged true, then the assigned-but-out-of-scope ones, flagged
        /// false. For example, scope {A,B} and assigned {B,C} yields (A,true), (B,true), (C,false).
        /// </summary>
        private IEnumerable<(string axisId, bool isInScope)> GetRelevantAxes()
        {
            if (TryGetControlElectronicsGroup(out var ceGroup) == false)
            {
                yield break;
            }

            var axisIdsInScope = _project.GetAxisIdsFromScopeOfGroup(ceGroup.Id);

            var assignedAxisIds = _controlUnit.GetAxisPropertyContainers().Select(x => x.ItemId);
            // Except drops ids that are in scope, so an axis is never reported twice. It also
            // removes repeated assigned ids, and it is evaluated only when the second loop starts.
            var outOfScopeButAssignedAxisIds = assignedAxisIds.Except(axisIdsInScope);

            foreach (var axisId in axisIdsInScope)
            {
                yield return (axisId, true);
            }

            foreach (var axisId in outOfScopeButAssignedAxisIds)
            {
                yield return (axisId, false);
            }
        }

        /// <summary>
        /// The owning unit comes from the axis's ControlUnitId, not from this collector's unit, and
        /// is handled as possibly null throughout. With a null owner, Performance and
        /// ParentControlUnit are null and IsAssignedToAnotherCu is false.
        /// </summary>
        private ControlUnitAxisAssignmentInfo CreateAssignmentInfo(string axisId, bool isInScope)
        {
            var axis = _axisDataForCuFactory.GetAxisDataForControlUnit(axisId);
            var assignedDcLink = _dcLinkDataFactory.GetDCLinkInfoForCU(axis.AssignedDcLinkId);
            var assignedCu = _project.ControlElectronics.GetControlUnit(axis.ControlUnitId);
            var axisProperties = GetExtendedProperties(assignedCu, axisId);
            // Null when the axis has no control unit or no matching validation entry; both
            // frequency flags below then count as valid.
            var frequencyValidation = GetFrequencyLimitations(axis);

            var converterData = _converterForControlUnitFactory.GetConverterDataForControlUnit(axisId);

            return new ControlUnitAxisAssignmentInfo
            {
                AssignedItemId = axisId,
                AssignedItemName = axis.Name,
                GroupingInfo = GetGroupingInfo(axis, assignedDcLink, assignedCu),
                ControlMode = axis.ControlMode,
                Performance = axisProperties?.Performance,
                ModuleTextIds = GetModuleTextIds(axisProperties?.FunctionModules),
                IsAssignedToAnotherCu = IsAssignedToAnotherControlUnit(assignedCu),
                HasMotorModule = axis.HasMotorModule,
                IsDoubleMotorModule = axis.IsDoubleMotorModule,
                DriveType = axis.DriveType,
                SafetyFunctions = axis.SafetyFunctions,
                ControlModeValid = axis.SupportedControlModes.Contains(axis.ControlMode),
                PulseFrequencyValid = axis.PulseFrequencyError is false,
                IsAttachedToDCLink = assignedDcLink is not null,
                HasCua = axis.HasCua,
                ParentControlUnit = assignedCu?.Id,
                IsReassignable = assignedCu?.ParentId == _controlUnit.ParentId,
                ConnectedAxisId = axis.ConnectedAxisId,
                IsPerformanceCombinationCorrect = IsDmmPerformanceCombinationCorrect(axisProperties, assignedCu),
                CurrentControllerCycleClockValid = frequencyValidation is null || frequencyValidation.ControllerCycleClockValidation != ValidationResult.Error,
                OutputFrequencyAtMaxSpeedValid = frequencyValidation is null || frequencyValidation.OutputFrequencyValidation != ValidationResult.Error,
                AssignedLineModuleId = axis.AssignedLineModuleId,
                CombiSlotType = axis.CombiSlotType,
                IsOutOfControlUnitScope = isInScope is false,
                IsSeparatedCombi = IsSeparatedCombi(axis, assignedCu),
                ConverterData = converterData,
                OrderNumber = axis.MotorModuleOrderNumber
            };
        }

        /// <summary>
        /// True only when the owning unit's cross-unit validation lists the axis's assigned line
        /// module among the separated combis. A null owner, result or list gives false.
        /// </summary>
        private static bool IsSeparatedCombi(AxisDataForCU axisData, IReadonlyControlUnitAdapter assignedCu)
        {
            var separatedCombies = assignedCu?.CrossControlUnitValidator.GetResult()?.Values.SeparatedCombiIds;
            if (separatedCombies is null)
            {
                return false;
            }

            return separatedCombies.Contains(axisData?.AssignedLineModuleId);
        }

        /// <summary>
        /// Picks the group by priority: owned by another unit, then attached DC link, then a
        /// per-axis group for axes with a CUA, then the shared no-DC-link group. For example, an
        /// axis on this unit with a DC link groups under that DC link even if it has a CUA.
        /// </summary>
        private GroupingInfo GetGroupingInfo(AxisDataForCU axis, DCLinkInfoForCu assignedDcLink, IReadonlyControlUnitAdapter assignedCu)
        {
            if (IsAssignedToAnotherControlUnit(assignedCu))
            {
                return CreateControlUnitGroupingInfo(assignedCu);
            }

            if (assignedDcLink is not null)
            {
                return CreateDcLinkGroupingInfo(assignedDcLink);
            }

            var noDcLinkText = _globalization.GetTranslatedText("ID_CU_DriveObject_Not_Assigned_To_DClink");
            if (axis.HasCua)
            {
                // An axis with a CUA gets its own group keyed by its id, instead of joining the
                // shared group.
                return new GroupingInfo(noDcLinkText, axis.Id, GroupType.SingleAxis);
            }

            return new GroupingInfo(noDcLinkText, NoDCLinkGroupId, GroupType.WithoutDCLink);
        }

        /// <summary>
        /// Yields resource key names, not translated text, for each enabled function module, always
        /// in the same order. A null container or null sub-module yields nothing for that entry.
        /// </summary>
        private static IEnumerable<string> GetModuleTextIds(FunctionModuleContainer functionModules)
        {
            if (functionModules is null)
            {
                yield break;
            }

            if (functionModules.SetpointChanel?.IsEnabled == true)
            {
                yield return nameof(UITexts.ID_CU_FunctionModule_SetpointChannel);
            }

            if (functionModules.ExtendedBrakeControl?.IsEnabled == true)
            {
                yield return nameof(UITexts.ID_CU_FunctionModule_ExtendedBrake);
            }

            if (functionModules.TechnologyController?.IsEnabled == true)
            {
                yield return nameof(UITexts.ID_CU_FunctionModule_TechnologyController);
            }

            if (functionModules.ExtendedMessages?.IsEnabled == true)
            {
                yield return nameof(UITexts.ID_CU_FunctionModule_ExtendedMessages);
            }

            if (functionModules.BasicPositioner?.IsEnabled == true)
            {
                yield return nameof(UITexts.ID_CU_FunctionModule_BasicPositioner);
            }
        }

        /// <summary>
        /// Returns true when there are no properties or no connected axis, because there is no pair
        /// to compare. Otherwise it loads the connected axis's properties from the same owning unit
        /// and lets the checker judge the pair.
        /// </summary>
        private bool IsDmmPerformanceCombinationCorrect(ExtendedAxisPropertyContainer axisProperties, IReadonlyControlUnitAdapter assignedCu)
        {
            if (axisProperties is null || string.IsNullOrEmpty(axisProperties.ConnectedAxisId))
            {
                return true;
            }
            var connectedAxis = GetExtendedProperties(assignedCu, axisProperties.ConnectedAxisId);
            return _performanceChecker.IsPerformanceCombinationCorrect(axisProperties, connectedAxis);
        }

        /// <summary>
        /// Properties are read from the axis's owning unit, which may differ from this collector's
        /// unit; a null unit passes null to the factory.
        /// </summary>
        private ExtendedAxisPropertyContainer GetExtendedProperties(IReadonlyControlUnitAdapter assignedCu, string axisId)
        {
            var axisProperties = assignedCu?.GetAxisProperties(axisId);
            return _extendedAxisPropertiesFactory.Create(axisProperties);
        }

        /// <summary>
        /// Returns null for an axis without a control unit. It reuses this collector's adapter when
        /// the axis belongs here, otherwise it looks up the owner, and it takes the first
        /// validation entry whose AxisId matches.
        /// </summary>
        private AxisFrequencyLimitValidation GetFrequencyLimitations(AxisDataForCU axis)
        {
            if (string.IsNullOrEmpty(axis.ControlUnitId))
            {
                return null;
            }

            var cuAdapter = axis.ControlUnitId == _controlUnit.Id
                ? _controlUnit
                : _project.ControlElectronics.GetControlUnit(axis.ControlUnitId);

            var validationResult = cuAdapter.GetAxisFrequencyLimitValidationResult();

            return validationResult
                   ?.AxisValidations
                   ?.FirstOrDefault(x => x.AxisId == axis.Id);
        }
    }
}
