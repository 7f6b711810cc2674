/*
 * Checks whether the articles that a subclass marks as relevant have a required article somewhere
 * in the same device. Subclasses supply both predicates, and the rule type string decides the
 * severity. Each relevant article without a fulfiller adds a violation naming the device and that
 * article; an Error rule then retracts the device and stops. A device with no unmet requirement
 * receives a conformity.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseArticleRequiresOtherArticleInSameDeviceRule : PureBaseDeviceRule
{
    private readonly bool _isErrorRule;

    protected abstract bool IsArticleRelevant(Article article);
    protected abstract bool DoesArticleFulfillRequirement(Article article);

    protected BaseArticleRequiresOtherArticleInSameDeviceRule(string ruleType)
    {
        RuleType = ruleType;
        _isErrorRule = ruleType == "Error";
    }

    protected override void OnDeviceSelected(Device device)
    {
        var articlesAll = device.GetArticlesAll<Article>(SolutionGraph).ToList();
        var relevantArticles = articlesAll.Where(IsArticleRelevant).ToList();
        var hasUnfulfilledRequirement = false;
        foreach (var module in relevantArticles)
        {
            // The test looks at all articles of the device, not at this module, so it gives the
            // same answer for every relevant article.
            if (articlesAll.Count == 0 || articlesAll.Any(DoesArticleFulfillRequirement))
            {
                continue;
            }

            SetConstraint(module, device);
            hasUnfulfilledRequirement = true;

            // Non-error rules keep looping, so each relevant article gets its own violation.
            if (_isErrorRule)
            {
                FactLocator.Retract(device);
                break;
            }
        }

        // A device with no relevant articles also receives a conformity.
        if (!hasUnfulfilledRequirement)
        {
            LiftConstraints(device);
        }
    }

    private void LiftConstraints(Device device)
    {
        Conformities.Add(new RuleConformity {
            Object = device,
            Rule = this,
        });
    }

    private void SetConstraint(Article module, Device device)
    {
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = [device, module]
        });
    }
}
