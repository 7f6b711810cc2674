/*
 * Feature data for a control unit and CPU pairing, which CpuCombinationDb and
 * ControlUnitCombinationDb reference through CcddId; a null feature field means no value is
 * recorded.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class CuCpuDependantDataDb
{
    public int InternalId { get; set; }
    public bool DefaultFor2ndGen { get; set; }
    public bool DefaultFor3rdGen { get; set; }

    public bool FailsafeSupported { get; set; }
    public FieldbusInterfaceDb? FieldbusInterfaces { get; set; }
    public ControlMethodDb? DriveControlSupportedMethods { get; set; }
    public AxisTypeDb? AxisTypes { get; set; }
    public FunctionModuleDb? FunctionModulesDriveControlled { get; set; }
    public FunctionModuleDb? FunctionModulesCPUControlled { get; set; }
    public int HighPerformanceAxisPerCU { get; set; }
    public bool SupportsCombi { get; set; }

    /// <summary>
    /// Both lists start as new empty lists for each instance, so callers can add entries without
    /// checking for null.
    /// </summary>
    public IList<CpuCombinationDb> CpuCombinations { get; set; } = Enumerable.Empty<CpuCombinationDb>().ToList();
    public IList<ControlUnitCombinationDb> CuCombinations { get; set; } = Enumerable.Empty<ControlUnitCombinationDb>().ToList();
}
