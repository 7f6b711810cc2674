/*
 * Holds the global feature service; only this assembly can set it.
 */
namespace Cyravex.Shared.FeatureFlag;

public static class FeatureFlags
{
    public static IFeatureService Service { get; internal set; }
}
