/*
 * Declares a feature flag whose second mode is a hidden mode, not an enabled mode, beside the
 * default; the private constructor leaves the static Instance as the only object callers pass
 * around.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

/// <summary>
///     Proposed new design for however valve terminals in SpHa shoudl work
/// </summary>
public class ValveTerminalsInSpHaFeature : Feature
{
    private ValveTerminalsInSpHaFeature()
    {
    }

    public override Guid Id { get; } = Guid.Parse("CDA65399-B7C7-441F-B66E-10BDBD82F947");
    public static FeatureMode DefaultMode { get; } = Create(new Guid("65689C89-CE56-4D96-AAF6-8D4C6D536033"));
    public static FeatureMode HiddenMode { get; } = Create(new Guid("D5AF7077-5DCB-4F8A-B63E-EA5BC3482DFD"));

    public static ValveTerminalsInSpHaFeature Instance { get; } = new ValveTerminalsInSpHaFeature();
}
