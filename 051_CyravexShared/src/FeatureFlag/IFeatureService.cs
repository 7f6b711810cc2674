/*
 * Resolves feature modes, clears or refreshes them, and raises context-change events.
 */
namespace Cyravex.Shared.FeatureFlag;

public interface IFeatureService : IDisposable
{
    FeatureMode GetMode(Feature feature);

    event EventHandler<FeatureContextEventArgs> FeatureContextChanged;

    void Clear();

    Task RefreshAsync();
}
