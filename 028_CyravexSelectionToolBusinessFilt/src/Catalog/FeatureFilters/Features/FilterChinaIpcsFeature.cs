/*
 * Declares a feature flag with a fixed identifier plus default and enabled modes; the private
 * constructor means the static Instance is the single object callers pass to feature lookups.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

public sealed class FilterChinaIpcsFeature : Feature
{
    private FilterChinaIpcsFeature()
    {
    }

    public override Guid Id { get; } = Guid.Parse("b7781faa-c19b-41d7-8a3c-2b5dbcccd861");
    public static FeatureMode DefaultMode { get; } = Create(new Guid("4f51b482-2f3d-4480-94b4-5eaf540faf9f"));
    public static FeatureMode EnabledMode { get; } = Create(new Guid("44b79661-f352-4511-8389-a860f4f7920a"));

    public static FilterChinaIpcsFeature Instance { get; } = new FilterChinaIpcsFeature();
}
