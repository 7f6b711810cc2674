/*
 * Result for one device: its name, SEP link, column titles, per-article rows and the four sums,
 * which arrive as strings already formatted for the current culture.
 */
namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public class DeviceGlobalWarmingPotential
{
    public string DeviceName { get; init; } = null!;
    public string Sep { get; init; } = null!;
    public GlobalWarmingPotentialTitles Titles { get; init; } = null!;
    public List<ArticleGlobalWarmingPotential> ArticleGlobalWarmingPotentials { get; init; } = [];
    /// <summary>
    /// The null! defaults mean these must be set in the initializer.
    /// </summary>
    public string SumOfGlobalWarmingPotentialTotal { get; init; } = null!;
    public string SumOfGlobalWarmingPotentialDuringProduction { get; init; } = null!;
    public string SumOfGlobalWarmingPotentialDuringOperation { get; init; } = null!;
    public string SumOfGlobalWarmingPotentialAtTheEndOfLifeCycle { get; init; } = null!;
}
