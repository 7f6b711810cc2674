// Missing type of this part, written from its callers (089's CpdDesktopPlugin and load view models): the designer's feature switches over the host's feature service.
using Cyravex.Shared.FeatureFlag;

namespace Siemens.Dalrilin.CPD.Common.FeatureFlags;

/// <summary>
/// Answers whether a designer feature is on by asking the flag against the host's feature service.
/// </summary>
public sealed class CpdFeatureService : ICpdFeatureService
{
    private readonly IFeatureService m_FeatureService;

    public CpdFeatureService(IFeatureService featureService)
    {
        m_FeatureService = featureService;
    }

    public bool IsEnabled<TCpdFeatureFlag>() where TCpdFeatureFlag : ICpdFeatureFlag, new()
    {
        return new TCpdFeatureFlag().IsEnabled(m_FeatureService);
    }
}
