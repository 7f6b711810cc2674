/*
 * Adds a basic article to devices that have no articles yet. When keeps the device graphs whose
 * device returns nothing from GetArticlesAllWithOrderOnly. Then reads the BasicMlfb property of
 * the device type, creates that article with the device's order flag and clears
 * ConfigurationIncomplete. It then replaces the device subgraph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base.Helper;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseCreateArticleAutoRule : BaseDeviceAutoRule
{
    protected BaseCreateArticleAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        if (device.GetArticlesAllWithOrderOnly<Article>(deviceGraph).Any())
        {
            return;
        }

        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    public override void Then()
    {
        foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(deviceGraph);
            var basicMlfb = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "BasicMlfb");

            // A device type with no BasicMlfb value leaves the device unchanged, including its
            // ConfigurationIncomplete flag.
            if (!basicMlfb.IsNull)
            {
                var article = SolutionFactory.CreateArticle(basicMlfb.AsString());
                // Copying IsOrder gives the new article the same order state as its device.
                article.IsOrder = device.IsOrder;

                device.Add(article, SolutionGraph);
                device.SetProperty("ConfigurationIncomplete", false);

                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }
        }
    }
}
