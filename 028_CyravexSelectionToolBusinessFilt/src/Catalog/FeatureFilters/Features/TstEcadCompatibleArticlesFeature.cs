/*
 * Declares the feature flag read by the catalog filter in this namespace; that filter compares the
 * feature service's mode with EnabledMode, and DefaultMode or any other mode leaves the catalog
 * unfiltered.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

internal class TstEcadCompatibleArticlesFeature : Feature
{
    private TstEcadCompatibleArticlesFeature()
    {
    }

    public override Guid Id { get; } = Guid.Parse("91DE0086-90F1-455D-B65A-B4B3D83D50F5");

    public static TstEcadCompatibleArticlesFeature Instance { get; } = new TstEcadCompatibleArticlesFeature();

    public static FeatureMode DefaultMode { get; } = Create(new Guid("CA7183D2-EDD4-4FB6-BF09-3D06DC32C33D"));
    public static FeatureMode EnabledMode { get; } = Create(new Guid("46D73131-49A0-4AEF-90CD-C4B8866646E3"));
}
