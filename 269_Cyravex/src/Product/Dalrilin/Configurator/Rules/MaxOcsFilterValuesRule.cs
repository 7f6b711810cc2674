/*
 * Limits the opener, closer and switcher contact count filters to what the still visible articles
 * can reach, once at least one of those counts has been chosen. For each shown filter among the
 * three, the visible articles are the available ones minus the hidden ones. Their OCS tuples from
 * the product data are kept if they meet every chosen count, and the largest opener, closer and
 * switcher counts among the kept tuples form a maximum. A FilterMaxFact then records, for the
 * shown filter, the maximum of its own kind.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Ocs;

namespace Cyravex.Product.Dalrilin.Configurator.Rules;

internal class MaxOcsFilterValuesRule : Rule<IProductData>
{
    private const string OpenerId = "MainArticleSelection.NumberNCContacts";
    private const string CloserId = "MainArticleSelection.NumberNOContacts";
    private const string SwitcherId = "MainArticleSelection.NumberSwitchers";

    private static readonly ISet<string> FilterIds = new HashSet<string>
    {
        OpenerId,
        CloserId,
        SwitcherId
    };

    private static bool CheckFilterIds(ShowFilterFact showFilter, IEnumerable<EffectiveFilterValueFact> effectiveFilterValueFacts,
        IEnumerable<AvailableArticleFact> showArticles,
        IEnumerable<HideArticleFact> hideArticles)
    {
        // Both checks are needed: the shown filter must be one of the three contact filters, and
        // at least one of the three must have an effective value; otherwise no maximum is
        // computed.
        if (!FilterIds.Contains(showFilter.FilterId)) return false;
        return effectiveFilterValueFacts.Where(efv => FilterIds.Contains(efv.FilterId)).Any();
    }

    private static void Create(FilterMaxFact maxFilter, Tuple<ShowFilterFact, OcsPatternTuple> filter)
    {
        SetTuple(maxFilter, filter.Item2, filter.Item1);
    }

    private static IEnumerable<string> GetArticles(IEnumerable<AvailableArticleFact> showArticles, IEnumerable<HideArticleFact> hideArticles)
    {
        var show = showArticles.Select(a => a.Mlfb);
        var hide = hideArticles.Select(a => a.Mlfb);
        // Except also removes duplicate Mlfb values from the result.
        return show.Except(hide);
    }

    protected override Evaluator GetEval() => For<ShowFilterFact>()
            .AndForAll<EffectiveFilterValueFact>()
            .AndForAll<AvailableArticleFact>()
            .AndForAll<HideArticleFact>()
            .Where(CheckFilterIds)
            .Select((filter, effective, showArticle, hideArticles) =>
                SelectFilters(filter, effective, GetArticles(showArticle, hideArticles)))
            .Select(filter => SelectTuple(filter.Item1, GetTuple(filter.Item2, filter.Item3)))
            .Where(filter => null != filter.Item2)
            .Assert<FilterMaxFact>(Create)
        ;

    private OcsPatternTuple GetTuple(IEnumerable<EffectiveFilterValueFact> effectiveFilters, IEnumerable<string> articles)
    {
        // Materializes the sequence once so the three FirstOrDefault lookups do not enumerate the
        // source repeatedly.
        var filters = effectiveFilters as IList<EffectiveFilterValueFact> ?? effectiveFilters.ToList();
        var tuples = Data.GetOcsTuples(articles).Distinct();
        var opener = filters.FirstOrDefault(efv => efv.FilterId == OpenerId);
        var closer = filters.FirstOrDefault(efv => efv.FilterId == CloserId);
        var switcher = filters.FirstOrDefault(efv => efv.FilterId == SwitcherId);
        var openers = ToInt(opener);
        var closers = ToInt(closer);
        var switchers = ToInt(switcher);
        // A missing or non-single value counts as zero, so when nothing is chosen there is no
        // constraint to apply and null is returned.
        if (openers == 0 && closers == 0 && switchers == 0)
        {
            return null;
        }

        // Example: with openers chosen as 1 and the others 0, tuples (openers, closers, switchers)
        // of (1,2,0), (0,3,1) and (2,1,0) keep the first and third, giving maxima of 2 openers, 2
        // closers and 0 switchers.
        var withEfvs = tuples.Where(t => t.Closers >= closers && t.Openers >= openers && t.Switchers >= switchers).ToList();
        // If no tuple passes the filter, the maxima stay 0 and a tuple of zeros is still returned
        // rather than null.
        var maxOpener = 0;
        var maxClosers = 0;
        var maxSwitcher = 0;
        foreach (var tuple in withEfvs.Distinct())
        {
            maxOpener = Math.Max(maxOpener, tuple.Openers);
            maxClosers = Math.Max(maxClosers, tuple.Closers);
            maxSwitcher = Math.Max(maxSwitcher, tuple.Switchers);
        }

        return new OcsPatternTuple(maxOpener, maxClosers, maxSwitcher);
    }

    private static int ToInt(EffectiveFilterValueFact filterValue)
    {
        // Only a SingleFilterValue is read; null facts and other value kinds count as zero.
        var single = filterValue?.Value as SingleFilterValue;
        if (single == null)
        {
            return 0;
        }

        return single.Value.AsInt();
    }

    private static Tuple<ShowFilterFact, IEnumerable<EffectiveFilterValueFact>, IEnumerable<string>> SelectFilters(
        ShowFilterFact filter,
        IEnumerable<EffectiveFilterValueFact> effective,
        IEnumerable<string> articles)
    {
        return Tuple.Create(filter, effective, articles);
    }

    private static Tuple<ShowFilterFact, OcsPatternTuple> SelectTuple(ShowFilterFact filter, OcsPatternTuple tuple)
    {
        return Tuple.Create(filter, tuple);
    }

    private static void SetTuple(FilterMaxFact maxFilter, OcsPatternTuple tuple, FilterFact filter)
    {
        maxFilter.FilterId = filter.FilterId;
        // CheckFilterIds ensures the filter is one of these three ids, so exactly one case sets
        // Max.
        switch (filter.FilterId)
        {
            case OpenerId:
                maxFilter.Max = tuple.Openers;
                break;
            case CloserId:
                maxFilter.Max = tuple.Closers;
                break;
            case SwitcherId:
                maxFilter.Max = tuple.Switchers;
                break;
        }
    }
}
