/*
 * Holds parallel-connection limits per ProductId and SeriesId. It declares an Id but, unlike its
 * neighbours, does not implement IAutoGenerateId.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class ParallelLineModulesDb
{
    public int Id { get; set; }
    public int ProductId { get; set; }
    public int SeriesId { get; set; }
    public int TransformerWindings { get; set; }
    public int MaxParallel { get; set; }
    public string? CuSeparation { get; set; }
    public bool CuSupportsSinumerik { get; set; }
    public bool SyncNecessary { get; set; }
}
