/*
 * Limits of one CPU entry, keyed by order number and series, stored as plain counts and switches;
 * nothing here enforces them.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class CentralProcessingUnitDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public string CncSoftware { get; set; }
    public int SeriesId { get; set; }
    public string SeriesName { get; set; }

    public CpuTypeDb CpuType { get; set; }
    public int MaxNxModules { get; set; }
    public int MaxNx10 { get; set; }
    public int MaxNx15 { get; set; }
    public int MaxCU3x0 { get; set; }
    public int MaxCU { get; set; }
    public int MaxCU3203 { get; set; }
    /// <summary>
    /// These two nullable ints may be absent, while the other count limits default to 0 when they
    /// are not set.
    /// </summary>
    public int? CUIntegratedGen { get; set; }
    public int MaxCombiProducts { get; set; }
    public int HighPerformanceAxisPerCPU { get; set; }
    public int? CombiExpansionPulseFrequencyLimit { get; set; }
    public bool CombiExpansionAxisWithSameCU { get; set; }
}
