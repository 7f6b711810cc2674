// The feature-flag cache that the shell registers FeatureService under (its Clear and RefreshAsync), written from that registration.
namespace Cyravex.SelectionTool.Platform.Services;

public interface IFeatureCache
{
    /// <summary>Forgets the cached feature modes.</summary>
    void Clear();

    /// <summary>Reloads the feature conditions.</summary>
    Task RefreshAsync();
}
