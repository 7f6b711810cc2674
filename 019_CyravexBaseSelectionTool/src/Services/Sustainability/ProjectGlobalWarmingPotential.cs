/*
 * Project-wide result with no device name or link: per-article rows, column titles and four sums
 * already formatted as culture-specific strings.
 */
namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public class ProjectGlobalWarmingPotential
{
    public List<ArticleGlobalWarmingPotential> ArticleGlobalWarmingPotentials { get; init; } = [];
    public GlobalWarmingPotentialTitles Titles { get; init; } = null!;
    public string SumOfGlobalWarmingPotentialTotal { get; init; } = null!;
    public string SumOfGlobalWarmingPotentialDuringProduction { get; init; } = null!;
    public string SumOfGlobalWarmingPotentialDuringOperation { get; init; } = null!;
    public string SumOfGlobalWarmingPotentialAtTheEndOfLifeCycle { get; init; } = null!;
}
