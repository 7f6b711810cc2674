/*
 * Builds an extended axis view for a control unit by combining an existing axis property container
 * with axis and converter data looked up by the container's item id. Create copies the item id,
 * performance and function modules across. It then fills each axis field from the looked-up axis
 * data, falling back to fixed defaults when none is found. IsInControlUnitScope supplies the
 * inverse IsOutOfControlUnitScope flag by checking the axis against the axes in the scope of its
 * control unit's parent.
 */
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.DomainModel;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Factories;

public class ExtendedAxisPropertyContainerFactory : IExtendedAxisPropertyContainerFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IAxisDataForCuFactory _axisDataForCuFactory;
    private readonly IConverterForControlUnitFactory _converterForControlUnitFactory;

    public ExtendedAxisPropertyContainerFactory(
        IReadOnlyProject project,
        IAxisDataForCuFactory axisDataForCuFactory,
        IConverterForControlUnitFactory converterForControlUnitFactory)
    {
        _project = project;
        _axisDataForCuFactory = axisDataForCuFactory;
        _converterForControlUnitFactory = converterForControlUnitFactory;
    }

    /// <summary>
    /// Returns null for a null container; otherwise a new object is built even when no axis data
    /// exists for the item id, and converter data is requested either way.
    /// </summary>
    public ExtendedAxisPropertyContainer? Create(AxisPropertyContainer? axisPropertyContainer)
    {
        if (axisPropertyContainer is null)
        {
            return null;
        }

        var axisData = _axisDataForCuFactory?.GetAxisDataForControlUnit(axisPropertyContainer.ItemId);
        var converterData = _converterForControlUnitFactory.GetConverterDataForControlUnit(axisPropertyContainer.ItemId);

        // With no axis data the result is a servo single axis with safety category None, empty
        // connected axis id and motor module order number, the StdSupplySystem__400V_3AC_50Hz
        // supply, every flag false and null line module, combi slot, pulse frequency and axis
        // type; IsExpansion is false whenever no combi slot type is set.
        return new ExtendedAxisPropertyContainer
        {
            ItemId = axisPropertyContainer.ItemId,
            Performance = axisPropertyContainer.Performance,
            FunctionModules = axisPropertyContainer.FunctionModules,
            ControlMode = axisData?.ControlMode ?? ControlMode.Servo,
            SafetyCategory = axisData?.SafetyFunctions.GetHighestSafetyCategory() ?? SafetyCategory.None,
            ConnectedAxisId = axisData?.ConnectedAxisId ?? "",
            StandardSupplySystem = axisData?.StandardSupplySystem ?? StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz,
            IsDoubleMotorModule = axisData?.IsDoubleMotorModule ?? false,
            HasCua = axisData?.HasCua ?? false,
            AxisDriveType = axisData?.DriveType ?? AxisDriveType.SingleAxis,
            IsOutOfControlUnitScope = !IsInControlUnitScope(axisData),
            AssignedLineModuleId = axisData?.AssignedLineModuleId,

            CombiSlotType = axisData?.CombiSlotType,
            IsExpansion = axisData?.CombiSlotType?.IsExpansion() ?? false,
            CombiMotorModuleOrderNumber = axisData?.CombiMotorModuleOrderNumber,
            SelectedPulseFrequency = axisData?.SelectedPulseFrequency,

            IsGantry = axisData?.IsGantry ?? false,
            IsMainSub = axisData?.IsMainSub ?? false,
            AxisType = axisData?.AxisType,
            ConverterData = converterData,
            MotorModuleOrderNumber = axisData?.MotorModuleOrderNumber ?? string.Empty
        };
    }

    /// <summary>
    /// Takes the parent id of the axis's control unit and returns true only if that group's scope
    /// lists the axis id; missing control electronics or an empty parent id gives false, which
    /// marks the axis as out of scope.
    /// </summary>
    private bool IsInControlUnitScope(Shared.Axis.DomainServices.IAxisDomainServicesImplementation.AxisDataForCU? axisData)
    {
        string? cegId = _project.ControlElectronics?
            .GetControlUnit(axisData?.ControlUnitId)?.ParentId;

        if (string.IsNullOrEmpty(cegId))
        {
            return false;
        }

        var axisIdsInCe = _project.GetAxisIdsFromScopeOfGroup(cegId!);
        return axisIdsInCe.Contains(axisData!.Id);
    }
}
