/*
 * Reports an S7_1200 device whose data-decoupling modules outnumber its AsiModule modules.
 * OnDeviceSelected narrows the device's articles to modules. The two Count methods tally each
 * article group through ProductService, and the two counts are then compared.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public class MoreThanOneDataDecouplingModulesRule : BaseDeviceRuleS71200
{
    public MoreThanOneDataDecouplingModulesRule()
    {
        RuleType = "Error";
    }

    private int CountAsiCmModules(IEnumerable<Article> modules)
    {
        return modules.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "AsiModule"));
    }

    private int CountAsiDcmModules(IEnumerable<Article> modules)
    {
        return modules.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "DataDecouplingModule"));
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }
        var rawArticles = deviceGraph.GetArticles(device);
        if (rawArticles == null)
        {
            return;
        }
        // Reuses the sequence when it is already a list, so the checks below enumerate it only
        // once.
        var articles = rawArticles as IList<Article> ?? rawArticles.ToList();
        if (!articles.Any())
        {
            return;
        }
        var articleModules = articles.Where(item => item is Module).ToList();
        // A device with no articles or no modules returns before any counting.
        if (!articleModules.Any())
        {
            return;
        }
        var asiCount = CountAsiCmModules(articleModules);
        var asiDcmCount = CountAsiDcmModules(articleModules);
        // One decoupling module per AsiModule is allowed: 1 and 1 pass, while 2 decoupling modules
        // with 1 AsiModule report.
        if (asiDcmCount <= asiCount)
        {
            return;
        }
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this
        });
        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200");
    }
}
