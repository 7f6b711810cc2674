/*
 * Restores option selections in a product definition graph from a list of article MLFBs, then sets
 * group visibility to match. RestoreSelection stores the graph and processor for the run, selects
 * a default value in each option list and shows all groups. If any MLFB matches an article, each
 * article is put into as many visible, still free article options as its MLFB was listed, and
 * those groups and their ancestors are marked DefaultVisible. Otherwise only the groups around the
 * first option list with a selectable default are shown. Every selection is followed by running
 * the conditioned action processor on the changed option.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper;

public class SelectionRestorer
{
    #region Fields

    /// <summary>
    /// Article options already given an article in the current run, so two articles never land in
    /// one option; cleared before and after RestoreSelectionForArticles.
    /// </summary>
    private readonly ISet<ArticleOption> _coveredArticleOptions = new HashSet<ArticleOption>();
    private readonly HashSet<Group>      _restoreGroups         = [];
    /// <summary>
    /// Set by RestoreSelection on each call and read by every other method, so RestoreSelection
    /// must be the entry point.
    /// </summary>
    private ConditionedActionProcessor _processor;
    private IProductDefinitionGraph _productDefinitionGraph;

    #endregion

    #region Methods

    /// <summary>
    /// Duplicate MLFBs collapse into one pair whose Count is the number of repeats, e.g.
    /// "A","B","A" gives A with 2 and B with 1. Pairs are sorted ascending by how many article
    /// option values point at the article, so articles that fit fewer options are placed first.
    /// MLFBs with no matching article are dropped.
    /// </summary>
    private IEnumerable<ArticleCountPair> GetArticleCountPairs(IEnumerable<string> articleMlfbs)
    {
        var sortedGroupings = articleMlfbs.GroupBy(mlfb => mlfb)
                                          .OrderBy(grouping => GetPriorityByMlfb(grouping.Key));

        var allArticles = _productDefinitionGraph.GetArticles().ToList();
        foreach (var grouping in sortedGroupings)
        {
            var article = allArticles.FirstOrDefault(article => article.Mlfb == grouping.Key);
            if (null == article) continue;

            yield return new ArticleCountPair {Article = article, Count = grouping.Count()};
        }
    }

    private static IEnumerable<ArticleOptionValue> GetArticleOptionValues(IXNode article)
    {
        return article.GetIncomingEdges(AggregationType.Shared)
                      .Select(edge => edge.Source)
                      .OfType<ArticleOptionValue>();
    }

    private IEnumerable<(OptionList optionList, OptionListValue optionListValue)> GetNoneValues()
    {
        var optionLists = _productDefinitionGraph.GetInputElements<OptionList>();
        foreach (var optionList in optionLists)
        {
            var allOptionListValues = _productDefinitionGraph.GetOptionListValuesFromOption(optionList).ToList();
            // A default value that no Operand edge references is preferred, then any unreferenced
            // value; a list whose values are all referenced yields nothing.
            var optionListValue =
                allOptionListValues.FirstOrDefault(value => value.IsDefault() && !IsReferenced(value))
             ?? allOptionListValues.FirstOrDefault(value => !IsReferenced(value));
            if (optionListValue != null)
            {
                yield return (optionList, optionListValue);
            }
        }
    }

    private int GetPriorityByMlfb(string mlfb)
    {
        var article = _productDefinitionGraph.GetArticles().FirstOrDefault(a => a.Mlfb == mlfb);
        if (article is null) return 0;

        var articleOptionValueCount=
        article.GetIncomingEdges(AggregationType.Shared)
               .Count(edge =>
                      {
                          return edge.Source is ArticleOptionValue;
                      });

        return articleOptionValueCount;
    }

    private bool HasSelectedArticle(ArticleOption articleOption) => _coveredArticleOptions.Contains(articleOption);

    private static bool IsReferenced(InputElement inputElement)
    {
        // An element counts as referenced when any of its incoming shared edges is an Operand.
        var operands = inputElement.GetIncomingEdges(AggregationType.Shared).OfType<Operand>();
        return operands.Any();
    }

    private void MakeContainingGroupsVisible(IXNode node)
    {
        // Walks composition edges upward breadth-first, so every enclosing group, not just the
        // direct parent, is set Visible.
        var containingGroups = Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(_productDefinitionGraph, node, AggregationType.Composition)
                                     .OfType<Group>();
        foreach (var group in containingGroups)
        {
            ProcessorValueHelper.SetBusinessObjectValue(_productDefinitionGraph, group, "Visible", true, true);
        }
    }

    public void RestoreSelection(IEnumerable<string> orderedArticleMlfbs,
                                 IProductDefinitionGraph productDefinitionGraph,
                                 ConditionedActionProcessor processor)
    {
        _productDefinitionGraph = productDefinitionGraph;
        _processor = processor;
        // Defaults are applied first, so article selections and their processing start from the
        // baseline values.
        RestoreDefaults();
        var articleCountPairs = GetArticleCountPairs(orderedArticleMlfbs).ToList();
        if (articleCountPairs.Any())
        {
            RestoreSelectionForArticles(articleCountPairs);
        }
        else
        {
            RestoreVisibilityForFirstDefaultSelection();
        }
    }

    private void RestoreSelectionForArticle(ArticleCountPair articleCountPair)
    {
        var articleOptionValues = GetArticleOptionValues(articleCountPair.Article);
        var count = articleCountPair.Count;
        foreach (var articleOptionValue in articleOptionValues)
        {
            var articleOption = _productDefinitionGraph.GetArticleOption(articleOptionValue);

            // Once count reaches zero, the remaining option values are still iterated but skipped.
            // With Count 2 and three visible free options, the first two are selected.
            var hasCounter = count > 0;
            if (!hasCounter || HasSelectedArticle(articleOption)) continue;

            // Options that the visibility setter reports as hidden are skipped and do not use up
            // the count.
            var setter = new VisibilitySetter(_productDefinitionGraph, _processor, articleOption);
            var isVisible = setter.Run();
            if (!isVisible) continue;

            _restoreGroups.Add(_productDefinitionGraph.GetGroup(articleOption));
            SelectArticle(articleOption, articleOptionValue);
            count--;
        }
    }

    private void RestoreSelectionForArticles(IEnumerable<ArticleCountPair> articleCountPairs)
    {
        _coveredArticleOptions.Clear();
        _restoreGroups.Clear();
        foreach (var articleCountPair in articleCountPairs)
        {
            RestoreSelectionForArticle(articleCountPair);
        }

        // Groups defined at product-type level are first set not DefaultVisible, then restored
        // groups and all their enclosing groups are set back. Among type-defined groups, only
        // those holding or enclosing a restored article stay visible by default.
        var typeDefinedGroups = _productDefinitionGraph.GetInputElements<Group>()
                                                      .Where(g => g.DefinedIn == ProductLevels.ProductType);
        foreach (var group in typeDefinedGroups)
        {
            ProcessorValueHelper.SetBusinessObjectValue(_productDefinitionGraph, group, "DefaultVisible", false, true);
        }

        foreach (var restoreGroup in _restoreGroups)
        {
            ProcessorValueHelper.SetBusinessObjectValue(_productDefinitionGraph, restoreGroup, "DefaultVisible", true, true);

            var containingGroups = Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(_productDefinitionGraph,
                                                                    restoreGroup,
                                                                    AggregationType.Composition)
                                        .OfType<Group>();
            foreach (var group in containingGroups)
            {
                ProcessorValueHelper.SetBusinessObjectValue(_productDefinitionGraph, group, "DefaultVisible", true, true);
            }
        }

        _coveredArticleOptions.Clear();
    }

    private void RestoreVisibilityForFirstDefaultSelection()
    {
        // Only the first option list with a selectable none value is used; if no list has one,
        // visibility is left unchanged.
        var listAndValue = GetNoneValues().FirstOrDefault();
        if (listAndValue is not (OptionList optionList, _))
            return;

        MakeContainingGroupsVisible(optionList);
    }

    private void RestoreDefaults()
    {
        foreach (var (optionList, optionListValue) in GetNoneValues())
        {
            SelectOptionListValue(optionList, optionListValue);
        }

        var groups = _productDefinitionGraph.GetInputElements<Group>();
        foreach (var group in groups)
        {
            ProcessorValueHelper.SetBusinessObjectValue(_productDefinitionGraph, group, "Visible", true, true);
        }
    }

    private void SelectArticle(ArticleOption articleOption, ArticleOptionValue articleOptionValue)
    {
        // The option is marked covered before processing, so later article option values skip it;
        // the processor then runs the conditioned actions for the change.
        _coveredArticleOptions.Add(articleOption);
        ProcessorValueHelper.SetOptionValue(_productDefinitionGraph, articleOption, null, articleOptionValue, 1, true);

        _processor.Process(articleOption);
    }

    private void SelectOptionListValue(OptionList optionList, OptionListValue optionListValue)
    {
        ProcessorValueHelper.SetOptionValue(_productDefinitionGraph, optionList, true, optionListValue, 0, true);

        // Processing after each default keeps the conditioned actions in step with every option
        // list that RestoreDefaults sets.
        _processor.Process(optionList);
    }

    #endregion

    #region Nested Types

    /// <summary>
    /// Pairs an article with how many times its MLFB was listed; RestoreSelectionForArticle counts
    /// down a local copy, so the pair itself is not changed.
    /// </summary>
    private struct ArticleCountPair
    {
        public  Article Article;
        public  int     Count;
    }

    #endregion
}
