/*
 * Builds the article numbers listed for a device result, plus one ArticleDetailsInfo per listed
 * number, formatted with Format(). Four constructors accept a device selector result, a feeder's
 * devices, plain numbers, or numbers with counts. The first two keep a fixed order: short-circuit
 * limiter, short-circuit protection, switching, overload protection. The first three give each
 * entry a quantity of 1; only the counted form carries its own quantity. Empty or null numbers are
 * dropped, except for the feeder's switching devices.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Cyravex.Plugin.UI;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels
{
  public class MultipleArticlesResultDetailsViewModel : ViewModelBase
  {
    public IEnumerable<string> Articles { get; }

    public IEnumerable<ArticleDetailsInfo> ArticlesDetails { get; }

    /// <summary>
    /// Each of the five slots is added only when its number is non-empty. Example: a result with
    /// only protection and switching numbers yields two entries in that order. Equal numbers in
    /// different slots, such as switching and wye switching, both appear.
    /// </summary>
    public MultipleArticlesResultDetailsViewModel(IDeviceSelectorResult deviceSelectorResult)
    {
      ArgumentValidator.AssertNotNull(() => deviceSelectorResult);

      var articleList = new List<string>();

      if (!string.IsNullOrEmpty(deviceSelectorResult.ShortCircuitLimiterMlfb?.ArticleMlfb))
      {
        articleList.Add(deviceSelectorResult.ShortCircuitLimiterMlfb.ArticleMlfb);
      }
      if (!string.IsNullOrEmpty(deviceSelectorResult.ShortCircuitProtectionMlfb?.ArticleMlfb))
      {
        articleList.Add(deviceSelectorResult.ShortCircuitProtectionMlfb.ArticleMlfb);
      }
      if (!string.IsNullOrEmpty(deviceSelectorResult.SwitchingMlfb?.ArticleMlfb))
      {
        articleList.Add(deviceSelectorResult.SwitchingMlfb.ArticleMlfb);
      }
      if (!string.IsNullOrEmpty(deviceSelectorResult.SwitchingWyeMlfb?.ArticleMlfb))
      {
        articleList.Add(deviceSelectorResult.SwitchingWyeMlfb.ArticleMlfb);
      }
      if (!string.IsNullOrEmpty(deviceSelectorResult.OverloadProtectionMlfb?.ArticleMlfb))
      {
        articleList.Add(deviceSelectorResult.OverloadProtectionMlfb.ArticleMlfb);
      }

      Articles = articleList;

      // The details list is built eagerly, so it matches Articles entry for entry.
      ArticlesDetails = Articles.Select(mlfb => ArticleDetailsInfo.ForMlfb(mlfb.Format(), 1, ContextMenuActions.None)).ToList();
    }

    /// <summary>
    /// Same slot order as the selector-result constructor, with all switching devices taking the
    /// switching position.
    /// </summary>
    public MultipleArticlesResultDetailsViewModel(ICpdFeeder feeder)
    {
      ArgumentValidator.AssertNotNull(() => feeder);

      var articleList = new List<string>();

      if (!string.IsNullOrEmpty(feeder.ShortCircuitLimiterDevice?.OrderNumber))
      {
        articleList.Add(feeder.ShortCircuitLimiterDevice.OrderNumber);
      }
      if (!string.IsNullOrEmpty(feeder.ShortCircuitProtectionDevice?.OrderNumber))
      {
        articleList.Add(feeder.ShortCircuitProtectionDevice.OrderNumber);
      }
      // Switching devices are deduplicated by order number. Example: two contactors with the same
      // number give one entry with quantity 1. These numbers are added without the emptiness check
      // the other slots use.
      foreach (var device in feeder.SwitchingDevices.DistinctBy(c => c.OrderNumber))
      {
        articleList.Add(device.OrderNumber);
      }
      if (!string.IsNullOrEmpty(feeder.OverloadProtectionDevice?.OrderNumber))
      {
        articleList.Add(feeder.OverloadProtectionDevice.OrderNumber);
      }

      Articles = articleList;

      ArticlesDetails = Articles.Select(mlfb => ArticleDetailsInfo.ForMlfb(mlfb.Format(), 1, ContextMenuActions.None)).ToList();
    }

    public MultipleArticlesResultDetailsViewModel(IEnumerable<string> mlfbs)
    {
      ArgumentValidator.AssertNotNull(() => mlfbs);

      // Empty entries are dropped and the result is copied once, so Articles and ArticlesDetails
      // come from the same filtered list.
      Articles = mlfbs.Where(mlfb => !string.IsNullOrEmpty(mlfb)).ToList();

      ArticlesDetails = Articles.Select(mlfb => ArticleDetailsInfo.ForMlfb(mlfb.Format(), 1, ContextMenuActions.None)).ToList();
    }

    public MultipleArticlesResultDetailsViewModel(IEnumerable<KeyValuePair<string, int>> mlfbsWithCounts)
    {
      ArgumentValidator.AssertNotNull(() => mlfbsWithCounts);

      // Both lists filter out empty keys on their own, and each count becomes the article's
      // quantity. Example: ("A", 2) and ("", 3) give Articles ["A"] and one detail with quantity
      // 2. Repeated keys stay as separate entries.
      Articles = mlfbsWithCounts.Where(mlfb => !string.IsNullOrEmpty(mlfb.Key)).Select(mlfb => mlfb.Key).ToList();

      ArticlesDetails = mlfbsWithCounts.Where(mlfb => !string.IsNullOrEmpty(mlfb.Key)).Select(mlfb => ArticleDetailsInfo.ForMlfb(mlfb.Key.Format(), mlfb.Value, ContextMenuActions.None)).ToList();
    }
  }
}
