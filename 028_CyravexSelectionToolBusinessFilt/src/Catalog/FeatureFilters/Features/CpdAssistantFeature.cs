/*
 * Declares a feature flag with a fixed identifier and two modes, default and enabled; the private
 * constructor leaves the static Instance as the only object of this class.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

public sealed class CpdAssistantFeature : Feature
{
    private CpdAssistantFeature()
    {
    }

    public override Guid Id { get; } = new Guid("5122C61F-E839-48C3-9E49-3037EA2F90B7");
    public static FeatureMode DefaultMode { get; } = Create(new Guid("C683D679-BCA7-48BC-AD14-786A86494620"));
    public static FeatureMode EnabledMode { get; } = Create(new Guid("95FB85E7-3FE4-4DD1-82BD-9E9FAAD85B43"));

    public static CpdAssistantFeature Instance { get; } = new CpdAssistantFeature();
}
