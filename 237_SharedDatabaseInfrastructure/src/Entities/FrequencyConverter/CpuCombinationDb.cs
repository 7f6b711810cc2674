/*
 * Join record between a ControlUnitDb (CuId and Cu) and a CuCpuDependantDataDb (CcddId), tagged
 * with a CPU series id and an optional AddOrder.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class CpuCombinationDb
{
    public int CpuSeriesId { get; set; }

    public int CuId { get; set; }

    public ControlUnitDb Cu { get; set; }

    public int CcddId { get; set; }

    public CuCpuDependantDataDb CuCpuDependantData { get; set; }

    public int? AddOrder { get; set; }
}
