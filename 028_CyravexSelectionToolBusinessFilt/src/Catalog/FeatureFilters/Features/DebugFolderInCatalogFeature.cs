/*
 * Declares a feature flag with its own fixed identifier and a default and an enabled mode; because
 * the constructor is private, callers reach the flag only through the static Instance.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

public sealed class DebugFolderInCatalogFeature : Feature
{
    private DebugFolderInCatalogFeature()
    {
    }

    public override Guid Id { get; } = new Guid("d155fea3-77a0-4937-9ca0-4fd64af618b5");
    public static FeatureMode DefaultMode { get; } = Create(new Guid("a0433e87-40cb-4ad8-bc21-ebf1c9716a24"));
    public static FeatureMode EnabledMode { get; } = Create(new Guid("7bd43122-4afe-42da-ae42-2aeff0e085ce"));

    public static DebugFolderInCatalogFeature Instance { get; } = new DebugFolderInCatalogFeature();
}
