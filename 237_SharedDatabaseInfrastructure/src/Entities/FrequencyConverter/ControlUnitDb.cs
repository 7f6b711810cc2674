/*
 * Catalog and capacity data for one control unit identified by InternalId: I/O socket counts,
 * utilization figures and axis and module limits. Its CpuCombinations list holds CpuCombinationDb
 * entries, whose CuId and Cu point back to a control unit.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class ControlUnitDb
{
    public int InternalId { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }
    public int SeriesId { get; set; }
    public string SeriesName { get; set; }
    public CuGenerationDb? Generation { get; set; }
    public CuTypeDb CuType { get; set; }
    public double? ElectronicsCurrentConsumption24V { get; set; }
    public double? RatedPowerLoss { get; set; }
    public int TemperatureSensorInputs { get; set; }
    public int? MotionControlMaxAxes { get; set; }
    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? Depth { get; set; }
    /// <summary>
    /// Socket counts are non-nullable, so a missing count reads as 0 sockets.
    /// </summary>
    public int DISockets { get; set; }
    public int DOSockets { get; set; }
    public int DIOSockets { get; set; }
    public int AISockets { get; set; }
    public int AOSockets { get; set; }
    public int FDISockets { get; set; }
    public int FDOSockets { get; set; }

    public string Name { get; set; }
    public double StartUtlization { get; set; }
    public double AdditionalUtlization { get; set; }
    public double UtilizationFactor { get; set; }
    public bool Default { get; set; }
    public bool HasConfig { get; set; }
    /// <summary>
    /// Null here means no value is recorded; the terminal and hub module maxima below are required
    /// and default to 0, while ControlUnitCombinationDb stores a similar pair of limits for each
    /// terminal module.
    /// </summary>
    public int? MaxAxesWithoutPerformanceExtensionUF { get; set; }
    public int? MaxAxesWithoutPerformanceExtensionServo { get; set; }
    public int? MaxAxesWithoutPerformanceExtensionVector { get; set; }
    public int MaxTerminalModuleWithCombi { get; set; }
    public int MaxTerminalModuleWithoutCombi { get; set; }
    public int MaxHubModuleWithCombi { get; set; }
    public int MaxHubModuleWithoutCombi { get; set; }
    public bool IsOtherDriveObjectWithCombiEnabled { get; set; }
    /// <summary>
    /// Each instance gets its own new empty list, so the collection starts empty rather than null
    /// and no two control units share it.
    /// </summary>
    public IList<CpuCombinationDb> CpuCombinations { get; set; } = Enumerable.Empty<CpuCombinationDb>().ToList();
}
