/*
 * Checks a flag by its type; the new() constraint lets an implementation create the flag and call
 * its IsEnabled.
 */
using Cyravex.Shared;
using Cyravex.Shared.FeatureFlag;
using System.Collections.Concurrent;

namespace Siemens.Dalrilin.CPD.Common.FeatureFlags;

public interface ICpdFeatureService
{
    bool IsEnabled<TCpdFeatureFlag>() where TCpdFeatureFlag : ICpdFeatureFlag, new();
}
