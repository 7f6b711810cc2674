/*
 * Gives callers one place to reach the caches. Two caches are created per instance and one is
 * injected through the constructor.
 */
using Cyravex.Base.Text;
using Cyravex.Cache;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.SelectionTool.Services
{
    public class CacheAppComponent : ICacheAppComponent
    {
        public CacheAppComponent(IFailsafeTimingItemCache failsafeTimingItemCache)
        {
            this.IpcTextCache = new Cache<TextKey, string>();
            this.FailsafeTimingItemCache = failsafeTimingItemCache;
            this.ArticlePropertyGridItemsCache = new Cache<TwinKey, object>();
        }

        /// <summary>
        /// This is resolved through the service locator on every read, so it returns whatever cache
        /// the currently registered ISessionCacheAppComponent holds.
        /// </summary>
        public ICache<string, object> CommercialDataCache => ServiceLocator.Current.GetInstance<ISessionCacheAppComponent>().CommercialDataCache;

        public ICache<TextKey, string> IpcTextCache { get; }

        public IFailsafeTimingItemCache FailsafeTimingItemCache { get; }

        public ICache<TwinKey, object> ArticlePropertyGridItemsCache { get; }
    }
}
