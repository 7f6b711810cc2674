/*
 * Combines two or three configuration engine results, or two configurations, into one message, one
 * result state and one consequence dictionary. All three are computed once in the constructors and
 * exposed read-only. Null results and null parts are tolerated through null-conditional access.
 * Three-way merges run pairwise: first with second, then that outcome with third.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.DomainServices.Commons.ConfigurationEngine;

public class ConfigurationMerger
{
    public ResultState MergedState { get; private set; }
    public string MergedMessage { get; private set; }
    public IDictionary<string, object> MergedConsequences { get; private set; }

    public ConfigurationMerger(ConfigurationEngineServiceResult firstServiceResult,
        ConfigurationEngineServiceResult secondServiceResult,
        ConfigurationEngineServiceResult thirdServiceResult)
    {
        MergedMessage = MergeMessages(firstServiceResult?.Message, secondServiceResult?.Message, thirdServiceResult?.Message);

        var resultState12 = MergeResultStates(firstServiceResult?.State, secondServiceResult?.State);
        MergedState = MergeResultStates(resultState12, thirdServiceResult?.State);

        var consequences12 =
            MergeConsequences(firstServiceResult?.PrimaryConsequenceDictionary, secondServiceResult?.PrimaryConsequenceDictionary);
        MergedConsequences = MergeConsequences(consequences12, thirdServiceResult?.PrimaryConsequenceDictionary);
    }

    public ConfigurationMerger(IConfiguration firstConfig, IConfiguration secondConfig)
    {
        MergedMessage = MergeMessages(firstConfig?.ResultStatus?.Message, secondConfig?.ResultStatus?.Message);
        MergedState = MergeResultStates(firstConfig?.ResultStatus?.State, secondConfig?.ResultStatus?.State);
        MergedConsequences = MergeConsequences(firstConfig?.ConfigConsequence?.PrimaryConsequenceDictionary,
            secondConfig?.ConfigConsequence?.PrimaryConsequenceDictionary);
    }

    /// <summary>
    /// Null messages join as empty strings, and a third message is appended only when non-null. So
    /// ("A", "B", null) gives "A B", while ("A", null, "C") gives "A  C".
    /// </summary>
    internal static string MergeMessages(string firstMessage, string secondMessage, string thirdMessage = null)
        => thirdMessage == null
            ? string.Join(" ", [firstMessage, secondMessage])
            : string.Join(" ", [firstMessage, secondMessage, thirdMessage]);

    /// <summary>
    /// Invalid outranks Incomplete, which outranks everything else. Any other value, null included,
    /// counts as Valid, so the merge gives the same result in either argument order.
    /// </summary>
    internal static ResultState MergeResultStates(ResultState? firstResultState, ResultState? secondResultState)
    {
        ResultState mergedState = ResultState.Valid;

        if (firstResultState == ResultState.Invalid || secondResultState == ResultState.Invalid)
        {
            mergedState = ResultState.Invalid;
        }
        else if (firstResultState == ResultState.Incomplete || secondResultState == ResultState.Incomplete)
        {
            mergedState = ResultState.Incomplete;
        }

        return mergedState;
    }

    internal static IDictionary<string, object> MergeConsequences(IDictionary<string, object> firstConsequences,
        IDictionary<string, object> secondConsequences)
    {
        firstConsequences ??= new Dictionary<string, object>();
        secondConsequences ??= new Dictionary<string, object>();
        // Union drops pairs that are equal in both key and value. For each key, the winner is the
        // first value, taking the first dictionary before the second, that is neither blank when
        // stringified nor a boxed int 0; otherwise the first value is kept. Example: {A:0} and
        // {A:5} give 5; {A:3} and {A:7} give 3.
        return firstConsequences.Union(secondConsequences)
            .GroupBy(x => x.Key).ToDictionary(group => group.Key, group =>
                group.FirstOrDefault(v => !string.IsNullOrEmpty(v.Value?.ToString()) && v.Value as int? != 0).Value ??
                group.First().Value);
    }
}
