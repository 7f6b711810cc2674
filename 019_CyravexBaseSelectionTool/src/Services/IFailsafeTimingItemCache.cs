using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Services
{
  /// <summary>
  /// Returns the failsafe timing items held for a given Mlfb.
  /// </summary>
  public interface IFailsafeTimingItemCache
  {
    IEnumerable<FailsafeTimingItem> ItemsFor(string mlfb);
  }
}
