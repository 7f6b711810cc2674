using Cyravex.Base.Text;
using Cyravex.Cache;

namespace Cyravex.Base.SelectionTool.Services
{
  /// <summary>
  /// Exposes four caches: commercial data by string, texts by TextKey, failsafe timing items, and
  /// article property grid items by TwinKey.
  /// </summary>
  public interface ICacheAppComponent
  {
    ICache<string, object> CommercialDataCache { get; }
    ICache<TextKey, string> IpcTextCache { get; }
    IFailsafeTimingItemCache FailsafeTimingItemCache { get; }
    ICache<TwinKey, object> ArticlePropertyGridItemsCache { get; }
  }
}
