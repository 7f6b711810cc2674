/*
 * A flag that decides its own state by querying the feature service it receives.
 */
using Cyravex.Shared.FeatureFlag;

namespace Siemens.Dalrilin.CPD.Common.FeatureFlags;

public interface ICpdFeatureFlag
{
    bool IsEnabled(IFeatureService featureService);
}
