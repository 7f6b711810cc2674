/*
 * Raises an error-level check for each controller device. When records every device whose
 * DeviceTypeId is in the analyzer's ControllerDeviceTypes. Then asks a
 * MotionControlDeviceAnalyzer, for each recorded device, whether motion is enabled and which
 * ordered articles are CPUs without motion-control support. A device gets one conformity when
 * motion is off or no such article exists. Otherwise it gets one violation per offending article,
 * with that article as the involved object. The rule is marked done after all devices are handled.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(1000)]
public class ArticleDisabledViaMotionPropertiesRule : BaseRule
{
    public ArticleDisabledViaMotionPropertiesRule()
    {
        RuleType = "Error";
    }

    public override void Then()
    {
        base.Then();

        foreach (var item in GetWhenResultObjects<Device>())
        {
            // A fresh analyzer is built per device and shared by the motion check and the article
            // filter for that device.
            var motionControlDeviceAnalyzer = new MotionControlDeviceAnalyzer();

            var isMotionEnabled = motionControlDeviceAnalyzer.IsMotionEnabled(item);

            // Materialized once, because the list is read twice: by Any in the check below and by
            // the violation loop.
            var articlesNotSuitableForMotion =
                GetArticlesNotSuitableForMotion(item, motionControlDeviceAnalyzer, ProductService).ToList();

            // Example: motion enabled with two non-motion CPUs gives two violations and no
            // conformity; motion disabled gives one conformity whatever the articles are.
            if (!isMotionEnabled || !articlesNotSuitableForMotion.Any())
            {
                Conformities.Add(new RuleConformity
                {
                    Object = item,
                    Rule = this
                });
                continue;
            }

            foreach (var article in articlesNotSuitableForMotion)
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = item, Rule = this,
                    InvolvedObjects = [article]
                });
        }

        MarkAsDone<ArticleDisabledViaMotionPropertiesRule>();
    }

    /// <summary>
    /// Filters in two stages on each article's Mlfb through the product service. It keeps articles
    /// that count as a CPU and drops those that are also a motion-control CPU. The candidates come
    /// from the device's ordered articles in the solution graph.
    /// </summary>
    private IEnumerable<Article> GetArticlesNotSuitableForMotion(
        Device device,
        MotionControlDeviceAnalyzer motionControlDeviceAnalyzer,
        IProductService productService)
    {
        return device
            .GetArticlesAllWithOrderOnly<Article>(SolutionGraph)
            .Where(cpu => motionControlDeviceAnalyzer.IsArticleCpu(productService, cpu.Mlfb))
            .Where(a => !motionControlDeviceAnalyzer.IsMotionControlCpu(productService, a.Mlfb));
    }

    public override bool When()
    {
        // When the base precondition fails, nothing is recorded and Then has no devices to check.
        if (!base.When()) return false;

        foreach (var device in
                 SolutionGraph.GetIdentifiables<Device>().Where(d =>
                     new MotionControlDeviceAnalyzer().ControllerDeviceTypes.Contains(d
                         .DeviceTypeId)))
            WhenResults.Add(new RuleConstraint(device, this));

        // Returns true even when no controller device matched; Then then adds neither conformities
        // nor violations.
        return true;
    }
}
