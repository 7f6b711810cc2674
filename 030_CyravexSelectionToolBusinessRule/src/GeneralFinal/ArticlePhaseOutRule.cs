/*
 * Raises an acknowledgeable info-level notice for articles whose phase-out has started. When runs
 * IterateDevices with a predicate that accepts every device. OnDeviceSelected stores each device
 * graph as a constraint object, and Then reads those graphs back. For every article of each
 * graph's device, Then looks up the "ProductPhaseOutStarted" product property. It adds a violation
 * carrying the article and the parsed date when the property is set, and a conformity otherwise.
 */
using System.Globalization;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(0)]
public class ArticlePhaseOutRule : BaseDeviceRule, IAcknowledgeableRule
{
    public ArticlePhaseOutRule()
    {
        RuleType = "Info";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
    }

    public override void Then()
    {
        base.Then();

        foreach (var item in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(item);

            // The article list is copied before looping, so the loop works on a fixed set.
            foreach (var article in item.GetArticles(device).ToList())
            {
                var date = ProductService.GetArticlePropertyValue(article.Mlfb, "ProductPhaseOutStarted");

                if (!date.IsNull)
                {
                    // The stored text must match dd.MM.yyyy exactly under the invariant culture;
                    // any other form makes ParseExact throw a FormatException.
                    var dateDateTime = DateTime.ParseExact(date.AsString(), "dd.MM.yyyy", CultureInfo.InvariantCulture);

                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = GetDevice(item),
                        InvolvedObjects = [article, dateDateTime],
                        Rule = this
                    });
                }
                else
                {
                    // Conformities are added per article, not per device, so a device with three
                    // undated articles gets three conformities on the same device.
                    Conformities.Add(new RuleConformity
                    {
                        Object = GetDevice(item),
                        Rule = this
                    });
                }
            }
        }

        // This marks this rule as done.
        MarkAsDone<ArticlePhaseOutRule>();
    }

    public override bool When()
    {
        if (!base.When()) return false;

        return IterateDevices(_ => true);
    }
}
