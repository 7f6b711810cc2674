/*
 * Holds one commercial-data cache per instance, created empty in the constructor and never
 * replaced.
 */
using Cyravex.Cache;

namespace Cyravex.Base.SelectionTool.Services
{
    public class SessionCacheAppComponent : ISessionCacheAppComponent
    {
        public SessionCacheAppComponent()
        {
            this.CommercialDataCache = new Cache<string, object>();
        }

        public ICache<string, object> CommercialDataCache { get; }
    }
}
