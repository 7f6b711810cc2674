/*
 * Decides whether an article satisfies a list of conditions: every Exclusion must pass, then at
 * least one Inclusion must pass if any exists. A condition whose Key is ArticleGroup is checked by
 * group membership through the product service, and any other key is compared with the article
 * property of that name.
 */
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters;

public static class ConditionEvaluator
{
    /// <summary>
    /// Example: Exclusion Color=Red, Inclusion ArticleGroup=X and Inclusion Voltage=24, with a blue
    /// article outside X whose Voltage is "24". The exclusion passes, X fails and Voltage passes,
    /// so the result is true.
    /// </summary>
    public static bool Evaluate(Article article, IEnumerable<Condition> conditions, IProductService productService)
    {
        var passed = false;
        var conditionGroup = conditions.ToList();

        // An empty list accepts the article.
        if (conditionGroup.Count == 0) return true;

        /* Process exclusion conditions first */
        var exclusions = conditionGroup.Where(conditionItem => conditionItem.Type == "Exclusion");
        foreach (var condition in exclusions)
        {
            passed = condition.Key == "ArticleGroup"
                ? EvaluateArticleGroup(article, condition, productService)
                : EvaluatePropertyContainer(article, condition);

            if (!passed) return false;
        }

        /* Process inclusion conditions afterwards */
        var inclusions = conditionGroup.Where(conditionItem => conditionItem.Type == "Inclusion");
        foreach (var condition in inclusions)
        {
            passed = condition.Key == "ArticleGroup"
                ? EvaluateArticleGroup(article, condition, productService)
                : EvaluatePropertyContainer(article, condition);

            // The first passing inclusion ends the check. If the list holds only conditions whose
            // Type is neither Exclusion nor Inclusion, passed is never set and the result is
            // false.
            if (passed) return true;
        }

        /* Return last "passed" value, in case
         * there are only exclusions or no inclusions */
        return passed;
    }

    private static bool EvaluateArticleGroup(Article article, Condition condition, IProductService productService)
    {
        var isMemberOf = productService.IsMemberOfArticleGroup(article.Mlfb, condition.Value);

        switch (condition.Type)
        {
            case "Exclusion":
                if (isMemberOf) return false;
                break;
            case "Inclusion":
                if (isMemberOf) return true;
                return false;
            default:
                throw new Exception("ConditionEvaluator: Condition.Type unknown " + condition.Type);
        }

        return true;
    }

    private static bool EvaluatePropertyContainer(Article article, Condition condition)
    {
        if (article.GetProperty(condition.Key) is string propertyValue)
        {
            switch (condition.Type)
            {
                case "Exclusion":
                    if (propertyValue == condition.Value) return false;
                    break;
                case "Inclusion":
                    if (propertyValue == condition.Value) return true;
                    return false;
                default:
                    throw new Exception("ConditionEvaluator: Condition.Type unknown " + condition.Type);
            }

            return true;
        }

        // A missing or non-string property passes an exclusion and fails an inclusion.
        return condition.Type == "Exclusion";
    }
}
