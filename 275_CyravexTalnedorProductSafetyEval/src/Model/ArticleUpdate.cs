/*
 * Holds an article's identifying data and its safety values split into detection, evaluation and
 * reaction parts, each with its own completion flag.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public class ArticleUpdate
{
    /// <summary>
    /// All properties are init-only, so an instance cannot be changed after it has been created.
    /// </summary>
    public string Id { get; init; }
    public string Name { get; init; }
    public string Mlfb { get; init; }
    public string ImageUrl { get; init; }
    public string Path { get; init; }
    public List<string> SubsystemTypes { get; init; }
    public ArticleUpdateSafetyValues DetectionValues { get; init; }
    public ArticleUpdateSafetyValues EvaluationValues { get; init; }
    public ArticleUpdateSafetyValues ReactionValues { get; init; }
}

public class ArticleUpdateSafetyValues
{
    /// <summary>
    /// Both arguments are stored as given; a null completed flag leaves completion unknown rather
    /// than false.
    /// </summary>
    public ArticleUpdateSafetyValues(Dictionary<string, SafetyValues> values, bool? completed)
    {
        Values = values;
        Completed = completed;
    }

    public Dictionary<string, SafetyValues> Values { get; init; }
    public bool? Completed { get; init; }
}
