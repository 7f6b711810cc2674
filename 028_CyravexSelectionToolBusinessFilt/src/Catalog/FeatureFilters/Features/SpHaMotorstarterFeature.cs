/*
 * Declares a feature flag with a fixed identifier plus a default and an enabled mode; since the
 * constructor is private, the static Instance is the only object callers can use.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

public sealed class SpHaMotorstarterFeature : Feature
{
    private SpHaMotorstarterFeature()
    {
    }

    public override Guid Id { get; } = new Guid("2D95FE77-7D03-4500-8FB7-AC1CB929E57C");
    public static FeatureMode DefaultMode { get; } = Create(new Guid("2F443B7F-9FAD-4B95-8590-E5B7B565256B"));
    public static FeatureMode EnabledMode { get; } = Create(new Guid("2BF14D8D-79AC-4FEA-9849-34C121B34D08"));

    public static SpHaMotorstarterFeature Instance { get; } = new SpHaMotorstarterFeature();
}
