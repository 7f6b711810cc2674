/*
 * Clears the Label equipment identifier of articles added in the current change-tracking
 * transaction when their unique-comparison value is already used by an article that existed
 * before. Added articles are the added Identifiables that are Articles plus the child articles of
 * every added Identifiable. Then marks the rule done after the reset.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.GeneralInitial
{
  public class ResetEquipmentIdentifierAutoRule : BaseRule
  {
    public ResetEquipmentIdentifierAutoRule()
    {
      RuleType = "Auto";
    }

    private IChangeTrackingService ChangeTrackingService => FactLocator.ResolveGlobal<IChangeTrackingService>();

    /// <summary>
    /// A record counts only when it has exactly two items, an Identifiable and the Add action; any
    /// other shape is ignored.
    /// </summary>
    private static bool IsAdded(IEnumerable<object> record)
    {
      var list = record.ToList();
      if (list.Count != 2) return false;
      if (!(list[0] is Identifiable)) return false;

      return
        list[1] is NotifyCollectionChangedAction action && action == NotifyCollectionChangedAction.Add;
    }

    internal void ResetEquipmentIdentifiers(ISolutionGraph solutionGraph,
      IEnumerable<IEnumerable<object>> recordedObjects)
    {
      var addedArticles = GetAddedArticles(solutionGraph, recordedObjects);
      var allArticles = solutionGraph.GetIdentifiables<Article>();
      // Articles that existed before are all articles minus the added ones; null comparison values
      // are dropped, so articles without one never cause a reset.
      var previousArticles = allArticles.Except(addedArticles);

      var usedIdentifiers = previousArticles
        .Select(EquipmentIdentifierRuleHelper.GetValueForUniqueComparision)
        .Where(t => t != null)
        .ToHashSet();

      // Example: if an earlier article yields value X and two added articles yield X and Y, only
      // the X one is reset. Two added articles sharing a value that no earlier article uses both
      // keep it.
      foreach (var article in addedArticles.Where(a => usedIdentifiers.Contains(EquipmentIdentifierRuleHelper.GetValueForUniqueComparision(a))))
      {
        ResetReferenceIdentifier(article);
      }
    }

    private IReadOnlyCollection<Article> GetAddedArticles(ISolutionGraph solutionGraph, IEnumerable<IEnumerable<object>> recordedObjects)
    {
      var addedArticles = new HashSet<Article>();

      foreach (var identifiable in recordedObjects
                 .Where(IsAdded)
                 .Select(s => s.First())
                 .OfType<Identifiable>())
      {
        if(identifiable is Article a)
        {
          // An article already in the set, from an earlier record or as a child of one, is not
          // walked again; Identifiables that aren't Articles are always walked.
          if (!addedArticles.Add(a))
          {
            continue;
          }
        }

        // A non-Article Identifiable isn't added itself, but its child articles are.
        foreach (var childArticle in solutionGraph.GetChildren<Article>(identifiable))
        {
          addedArticles.Add(childArticle);
        }
      }

      return addedArticles;
    }

    private static void ResetReferenceIdentifier(Article identifiable)
    {
      // Only the Label identifier type is cleared; other equipment identifiers stay.
      identifiable.SetEquipmentIdentifier(EquipmentTypeEnum.Label, null);
    }

    public override void Then()
    {
      base.Then();

      ResetEquipmentIdentifiers(SolutionGraph, ChangeTrackingService.Manager.Transaction.RecordingStrategy.RecordedObjects);

      MarkAsDone<ResetEquipmentIdentifierAutoRule>();
    }
  }
}
