/*
 * Strips the Z option from the ordered articles of configurator devices whose order number starts
 * with one of two whitelisted prefixes. OnDeviceSelected gathers the matching articles into one
 * RemovableZOption per device. Then rewrites each article's number and rebuilds the device
 * subgraph, and finally marks the rule done, which AllAutoRulesCompletedRule waits for.
 */
using System;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.DalrilinAct.ValueObject;

namespace Cyravex.SelectionTool.Business.Rules.DalrilinAct.Auto;

/// <summary>
/// Regel, welche die Zusatzfunktion (kurz: ZF) von Artikeln der Baureihe Dalrilin-ACT verwirft.
/// </summary>
public class RemoveMlfbZOptionAutoRule : BaseDeviceAutoRule
{
  private const string MlfbBase3Su18 = "3SU18";
  private const string MlfbBase3Su19 = "3SU19";

  /// <summary>
  /// Returns true only for numbers that start with one of the two prefix constants. A null article
  /// throws ArgumentNullException.
  /// </summary>
  private bool ContainsWhitelist(Article article)
  {
    ArgumentNullException.ThrowIfNull(article);

    if (article.Mlfb.StartsWith(MlfbBase3Su18))
    {
      return true;
    }

    if (article.Mlfb.StartsWith(MlfbBase3Su19))
    {
      return true;
    }

    return false;
  }

  protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
  {
    if (deviceGraph is null)
    {
      return;
    }

    var device = GetDevice(deviceGraph);
    if (null == device)
    {
      return;
    }

    // Hole alle Artikel und filtere die Artikel der Whitelist
    var lstArticles = device.GetArticlesAllWithOrderOnly<Article>(deviceGraph);
    var setOfRemovableZOption = new RemovableZOption(device, deviceGraph);
    foreach (var article in lstArticles)
    {
      if (ContainsWhitelist(article) && MlfbHelper.HasZOption(article))
      {
        setOfRemovableZOption.ArticleWithZOption.Add(article);
      }
    }

    // A constraint is added even when no article matched. Then finds its list empty and skips the
    // rebuild for that device.
    WhenResults.Add(new RuleConstraint(setOfRemovableZOption, this));
  }

  /// <inheritdoc />
  public override void Then()
  {
    base.Then();

    foreach (var removableZOption in GetWhenResultObjects<RemovableZOption>())
    {
      var applesRule = false;
      foreach (var articleWithZOption in removableZOption.ArticleWithZOption)
      {
        // Every "-Z " in the number becomes a single space, so "ABC-Z DEF" turns into "ABC DEF".
        var newMlfb = articleWithZOption.Mlfb.Replace("-Z ", " ");

        MlfbHelper.SetMlfb(articleWithZOption, newMlfb);
        applesRule = true;
      }

      if (applesRule)
      {
        RuleHelper.ReplaceDeviceSubGraph(removableZOption.DeviceGraph, removableZOption.Device,
          this, SolutionGraph, FactLocator);
      }
    }

    MarkAsDone<RemoveMlfbZOptionAutoRule>();
  }

  /// <inheritdoc />
  public override bool When()
  {
    if (!base.When())
    {
      return false;
    }

    return IterateDevices(d => "DalrilinActConfigurator" == d.DeviceTypeId);
  }
}
