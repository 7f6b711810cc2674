using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Utilization;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Factories;

/// <summary>
/// Assembles the per-control-unit data used for validation, control-unit reassignment and
/// utilization, and implements all three factory interfaces explicitly. Each entry point resolves a
/// control unit adapter. It wraps that unit's axis and line-module property containers in extended
/// containers, then gathers terminal modules, the count of other units by internal id, and encoder
/// providers keyed by axis id. The configuration-engine input is built from the unit's selected
/// internal id and from the CPU and CNC software of its parent control electronics. It also carries
/// the unit's order numbers and the current culture.
/// </summary>
public sealed class CuDataFactory(
    IReadOnlyProject project,
    IControlUnitConfigFactory controlUnitConfigFactory,
    IEncoderDataForControlUnitFactory encoderDataForControlUnitFactory,
    ITerminalModuleForControlUnit terminalModuleForControlUnit,
    ISizerGlobalization globalization,
    IExtendedAxisPropertyContainerFactory extendedAxisPropertyContainerFactory,
    IExtendedLineModulePropertyContainerFactory extendedLineModulePropertyContainerFactory)
    : ICuValidationDataFactory, ICuReassignmentDataFactory, IUtilizationDataFactory
{
    private readonly IReadOnlyProject _project = project;
    private readonly IControlUnitConfigFactory _controlUnitConfigFactory = controlUnitConfigFactory;
    private readonly IEncoderDataForControlUnitFactory _encoderDataForControlUnitFactory = encoderDataForControlUnitFactory;
    private readonly ITerminalModuleForControlUnit _terminalModuleForControlUnit = terminalModuleForControlUnit;
    private readonly ISizerGlobalization _globalization = globalization;
    private readonly IExtendedAxisPropertyContainerFactory _extendedAxisPropertyContainerFactory = extendedAxisPropertyContainerFactory;
    private readonly IExtendedLineModulePropertyContainerFactory _extendedLineModulePropertiesFactory = extendedLineModulePropertyContainerFactory;

    /// <summary>
    /// An unknown control unit id raises ArgumentException. The utilization data is built inline
    /// from the same arrays as the validation data, so the extended-container factories run only
    /// once per call.
    /// </summary>
    CuValidationData ICuValidationDataFactory.Create(string controlUnitId)
    {
        var cu = _project.ControlElectronics.GetControlUnit(controlUnitId)
                 ?? throw new ArgumentException($"Could not find control unit with id: {controlUnitId}");

        // ToArray forces the lazy Select in GetAxes and GetLineModules. Without it, each later use
        // would call the container factories again and produce new container objects.
        var extendedAxisContainers = GetAxes(cu).ToArray();
        var lineModuleContainers = GetLineModules(cu).ToArray();

        var terminalModuleContainers = cu.GetTerminalModules();
        var numberOfOtherCUsByInternalId = cu.CountOtherControlUnitsByInternalIdInGroup();

        var axisIds = extendedAxisContainers.Select(x => x.ItemId).ToArray();
        var axisTerminalModules = _terminalModuleForControlUnit.GetTerminalModules(axisIds).ToArray();
        var axisEncoderProviders = CreateEncoderProviders(axisIds);
        var configContext = CreateConfigEngineServiceInput(cu, lineModuleContainers, extendedAxisContainers);

        var utilizationData = new UtilizationData
        {
            AxisContainers = extendedAxisContainers,
            LineModuleContainers = lineModuleContainers,
            AxisTerminalModules = axisTerminalModules,
            NumberOfCusByInternalId = numberOfOtherCUsByInternalId,
            EncoderProviders = axisEncoderProviders,
            TerminalModuleContainers = terminalModuleContainers
        };

        return new CuValidationData
        {
            AxisContainers = extendedAxisContainers,
            LineModuleContainers = lineModuleContainers,
            AxisTerminalModules = axisTerminalModules,
            ConfigurationEngineServiceInput = configContext,
            SelectedCuInternalId = cu.GetSelectedControlUnitId(),
            NumberOfCusByInternalId = numberOfOtherCUsByInternalId,
            EncoderProviders = axisEncoderProviders,
            TerminalModuleContainers = terminalModuleContainers,
            UtilizationData = utilizationData
        };
    }
    
    /// <summary>
    /// This is an iterator, so nothing runs until the result is enumerated, including the id check.
    /// Each new enumeration queries the project again.
    /// </summary>
    IEnumerable<CuReassignmentData> ICuReassignmentDataFactory.Create(string controlElectronicsGroupId)
    {
        if (string.IsNullOrWhiteSpace(controlElectronicsGroupId))
        {
            // A null, empty or whitespace group id gives an empty sequence rather than an error.
            yield break; // return empty enumerable
        }

        var controlUnitAdapters = _project.ControlElectronics
            .GetControlUnits(controlElectronicsGroupId)
            .ToArray();

        foreach (var controlUnitAdapter in controlUnitAdapters)
        {
            var axisContainers = GetAxes(controlUnitAdapter).ToArray();
            var lineModuleContainers = GetLineModules(controlUnitAdapter).ToArray();
            var configContext = CreateConfigEngineServiceInput(controlUnitAdapter, lineModuleContainers, axisContainers);
            // CreateUtilizationData builds its own axis and line-module containers, separate from
            // the arrays above.
            var utilizationData = CreateUtilizationData(controlUnitAdapter);
            
            yield return new CuReassignmentData
            {
                ControlUnitId = controlUnitAdapter.Id,
                ControlUnitName = controlUnitAdapter.Name,
                SelectedCuInternalId = controlUnitAdapter.GetSelectedControlUnitId(),
                ConfigurationEngineServiceInput = configContext,
                UtilizationData = utilizationData
            };
        }
    }

    /// <summary>
    /// Raises ArgumentException for an unknown control unit id, as the validation entry point does.
    /// </summary>
    UtilizationData IUtilizationDataFactory.Create(string controlUnitId)
    {
        var cu = _project.ControlElectronics.GetControlUnit(controlUnitId)
                 ?? throw new ArgumentException($"Could not find control unit with id: {controlUnitId}");

        return CreateUtilizationData(cu);
    }
    
    private UtilizationData CreateUtilizationData(IReadonlyControlUnitAdapter cu)
    {
        var extendedAxisContainers = GetAxes(cu).ToArray();
        var lineModuleContainers = GetLineModules(cu).ToArray();
        var terminalModuleContainers = cu.GetTerminalModules();
        var numberOfOtherCUsByInternalId = cu.CountOtherControlUnitsByInternalIdInGroup();

        var axisIds = extendedAxisContainers.Select(x => x.ItemId).ToArray();
        var axisTerminalModules = _terminalModuleForControlUnit.GetTerminalModules(axisIds).ToArray();

        var axisEncoderProviders = CreateEncoderProviders(axisIds);

        var utilizationData = new UtilizationData
        {
            AxisContainers = extendedAxisContainers,
            LineModuleContainers = lineModuleContainers,
            AxisTerminalModules = axisTerminalModules,
            NumberOfCusByInternalId = numberOfOtherCUsByInternalId,
            EncoderProviders = axisEncoderProviders,
            TerminalModuleContainers = terminalModuleContainers
        };
        return utilizationData;
    }

    private IEnumerable<ExtendedAxisPropertyContainer> GetAxes(IReadonlyControlUnitAdapter cu)
    {
        // Lazy: each enumeration calls the extended axis factory once per container.
        return cu.GetAxisPropertyContainers().Select(_extendedAxisPropertyContainerFactory.Create);
    }
    
    private IEnumerable<DomainModel.ExtendedLineModulePropertyContainer> GetLineModules(IReadonlyControlUnitAdapter cu)
    {
        return cu.GetLineModulePropertyContainers().Select(_extendedLineModulePropertiesFactory.Create);
    }

    /// <summary>
    /// The CPU comes from the control electronics named by the unit's ParentId. Only the line
    /// module flagged IsFirstLineModuleOnCu is passed, or null when none is flagged. All axes are
    /// passed as their base container type.
    /// </summary>
    private ConfigurationEngineServiceInput CreateConfigEngineServiceInput(IReadonlyControlUnitAdapter cu, IEnumerable<DomainModel.LineModulePropertyContainer> lineModules, IEnumerable<DomainModel.AxisPropertyContainer> axes)
    {
        var selectedCuInternalId = cu.GetSelectedControlUnitId();
        var cev = _project.ControlElectronics.GetControlElectronics(cu.ParentId);
        var cpuId = cev.GetAssignedCPUId();
        var cncSoftware = _project.ControlElectronics.GetCncSoftware(cpuId);
        var cpuOrderNumber = cev.GetAssignedCPUOrderNumber();
        var configContext = _controlUnitConfigFactory.GetConfigContextParameters(selectedCuInternalId,
            cpuOrderNumber,
            cncSoftware, lineModules.FirstOrDefault(x => x.IsFirstLineModuleOnCu), axes);
        return new ConfigurationEngineServiceInput(_controlUnitConfigFactory.GetOrderNumbers(cu.Id),
            configContext,
            _globalization.GetCurrentCulture());
    }
    
    /// <summary>
    /// Pairs ids with providers by position, so the provider list must follow the order of axisIds.
    /// For ids ["A1","A2"] and providers [p1,p2], the result is {A1: p1, A2: p2}. Zip stops at the
    /// shorter list, and a repeated axis id makes ToDictionary throw.
    /// </summary>
    private Dictionary<string, DomainServices.Interfaces.IEncoderProviderForCu> CreateEncoderProviders(IReadOnlyList<string> axisIds)
    {
        var encoderProviders = _encoderDataForControlUnitFactory.GetEncoderProviders(axisIds);
        return axisIds.Zip(encoderProviders).ToDictionary(tuple => tuple.First, tuple => tuple.Second);
    }
}
