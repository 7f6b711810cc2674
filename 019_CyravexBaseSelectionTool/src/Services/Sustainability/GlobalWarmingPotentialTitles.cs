/*
 * Holds the four localized column headings; providers fill each from the technical text of the
 * matching SustainabilityPmds entry's Id.
 */
namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public sealed class GlobalWarmingPotentialTitles
{
    public string SumOfGlobalWarmingPotentialTotalTitle { get; set; } = null!;

    public string SumOfGlobalWarmingPotentialDuringProductionTitle { get; set; } = null!;

    public string SumOfGlobalWarmingPotentialDuringOperationTitle { get; set; } = null!;

    public string SumOfGlobalWarmingPotentialAtTheEndOfLifeCycleTitle { get; set; } = null!;
}
