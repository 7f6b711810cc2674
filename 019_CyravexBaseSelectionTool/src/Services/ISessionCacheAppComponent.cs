/*
 * Exposes one cache for commercial data, keyed by string and holding object values.
 */
using Cyravex.Cache;

namespace Cyravex.Base.SelectionTool.Services;

public interface ISessionCacheAppComponent
{
    ICache<string, object> CommercialDataCache { get; }
}
