/*
 * Totals the input and output socket counts of a control unit and of its terminal modules. Execute
 * picks the control unit by its id when that id is positive, and otherwise through the CPU
 * validation data, falling back to the default control unit. It adds the control unit's counts
 * once. It then adds each terminal module's counts multiplied by the number given for that module,
 * looked up in the table from GetTerminalModuleData. Both steps add onto the same new result.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.CE.ApplicationServices.SS_GetControlUnitInAndOutputs;

public partial class GetControlUnitInAndOutputsServiceJob(IServiceInfrastructure serviceInfrastructure,
    IDBAdapterForControlElectronics dbAdapterForControlElectronics)
    : ServiceJobExBase<GetControlUnitInAndOutputsInput, GetControlUnitInAndOutputsResult>(serviceInfrastructure)
{
    private const string TB30 = nameof(TB30);
    private const string TB30_3 = nameof(TB30_3);
    private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics = dbAdapterForControlElectronics;

    public override GetControlUnitInAndOutputsResult Execute(GetControlUnitInAndOutputsInput? inputData,
        CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Null input throws here rather than giving an empty result as the other jobs do.
        ArgumentNullException.ThrowIfNull(inputData);
        GetControlUnitInAndOutputsResult result = new();
        // An id of zero or less takes the CPU path; for example, id 0 with no CPU validation data
        // gives the default control unit.
        var controlUnitData = inputData.ControlUnitId > 0
            ? _dbAdapterForControlElectronics.GetControlUnitDataById(inputData.ControlUnitId)
            : GetControlUnitDataByCpuOrDefault(inputData.CpuValidationData);
        var terminalModuleData = GetTerminalModuleData();
        if (inputData is not null)
        {
            AddControlUnitSockets(result, controlUnitData);
            AddTerminalModuleSockets(result, inputData.TerminalModuleCounts, terminalModuleData);
        }

        return result;
    }

    private static void AddControlUnitSockets(GetControlUnitInAndOutputsResult result,
        ControlUnitData? controlUnitData)
    {
        // A missing control unit adds no sockets of its own, but terminal module sockets are still
        // added.
        if (controlUnitData is null)
        {
            return;
        }

        result.DISockets += controlUnitData.DISockets;
        result.DOSockets += controlUnitData.DOSockets;
        result.DIOSockets += controlUnitData.DIOSockets;
        result.AISockets += controlUnitData.AISockets;
        result.AOSockets += controlUnitData.AOSockets;
        result.FDISockets += controlUnitData.FDISockets;
        result.FDOSockets += controlUnitData.FDOSockets;
    }

    private static void AddTerminalModuleSockets(GetControlUnitInAndOutputsResult result,
        IDictionary<string, int>? terminalModuleCounts,
        Dictionary<string, TerminalModuleData>? terminalModuleData)
    {
        // If either the counts or the module table is missing, no terminal module sockets are
        // added at all.
        if (terminalModuleCounts is null || terminalModuleData is null)
        {
            return;
        }

        foreach (var kvp in terminalModuleCounts)
        {
            // The dictionary indexer throws KeyNotFoundException when a counted module name is not
            // in the table.
            var moduleData = terminalModuleData[kvp.Key];
            // Each count scales the per-module sockets; for example, a count of 3 for a module
            // with 4 DI sockets adds 12.
            result.DISockets += moduleData.DISockets * kvp.Value;
            result.DOSockets += moduleData.DOSockets * kvp.Value;
            result.DIOSockets += moduleData.DIOSockets * kvp.Value;
            result.AISockets += moduleData.AISockets * kvp.Value;
            result.AOSockets += moduleData.AOSockets * kvp.Value;
            result.FDISockets += moduleData.FDISockets * kvp.Value;
            result.FDOSockets += moduleData.FDOSockets * kvp.Value;
        }
    }

    /// <summary>
    /// Falls back to the default control unit when there is no CPU validation data, when no CPU
    /// data is found for the order number and CNC software, or when the series gives no control
    /// unit.
    /// </summary>
    private ControlUnitData? GetControlUnitDataByCpuOrDefault(CpuValidationData? cpuValidationData)
    {
        if (cpuValidationData == null)
        {
            return _dbAdapterForControlElectronics?.GetDefaultControlUnit();
        }

        var data = _dbAdapterForControlElectronics?.GetCentralProcessingUnitData(cpuValidationData.CpuOrderNumber,
            cpuValidationData.CncSoftware);
        if (data == null)
        {
            return _dbAdapterForControlElectronics?.GetDefaultControlUnit();
        }

        return _dbAdapterForControlElectronics?.GetControlUnitDataByCpu(data.SeriesId, 0) ??
               _dbAdapterForControlElectronics?.GetDefaultControlUnit();
    }
}
