/*
 * Declares a feature flag with its own fixed identifier and two modes, default and enabled; the
 * private constructor keeps the static Instance as the single object of this class.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

public sealed class SinumerikMcFeature : Feature
{
    private SinumerikMcFeature()
    {
    }

    public override Guid Id { get; } = new Guid("D5C9C376-80BA-4876-B231-9AE728540C9F");
    public static FeatureMode DefaultMode { get; } = Create(new Guid("F6C4FF33-82C6-4988-99FE-889D98E855F6"));
    public static FeatureMode EnabledMode { get; } = Create(new Guid("42710AE7-26A7-41E3-9CB4-39AC8E5DA501"));

    public static SinumerikMcFeature Instance { get; } = new SinumerikMcFeature();
}
