/*
 * For each ET200_M device, tops up the front connectors of every racked module to the count given
 * by the module's FrontConnectorCount product property, copying the article number of the first
 * connector already present. Modules without any front connector are skipped, so the rule never
 * adds the first one, and surplus connectors are left in place. OnDeviceSelected does the changes
 * per device, while Then records the passed fact once after the base processing.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

public class FrontConnectorCountChangeAutoRule : BaseDeviceAutoRule
{
    public FrontConnectorCountChangeAutoRule()
    {
        this.RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var solutionGraph = this.FactLocator.ResolveGlobal<ISolutionGraph>();
        var device = this.GetDevice(deviceGraph);
        var hasChanges = false;
        var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
        foreach (var module in modules)
        {
            // Only direct sub-articles of the module in the FrontConnector group are counted.
            var frontConnectors =
                module.GetSubArticlesDirect<Article>(deviceGraph).Where(art => this.ProductService.IsMemberOfArticleGroup(art.Mlfb, "FrontConnector")).ToList();

            if (!frontConnectors.Any())
            {
                continue;
            }

            // Example: a property value of 3 with one connector present gives 2 to add; a missing
            // property counts as 1, so a module with one connector gets 0.
            var numberOfToBeAddedFc = this.ProductService.GetArticlePropertyValue(module.Mlfb, "FrontConnectorCount").DefaultIfNull(1.As(Unit.Number))
                                      - frontConnectors.Count.As(Unit.Number);

            // Zero or a negative difference, when there are more connectors than required, means
            // nothing to add.
            if (numberOfToBeAddedFc < 1.As(Unit.Number))
            {
                continue;
            }

            var frontConnectorMlfb = frontConnectors.First().Mlfb;
            // Each pass adds one accessory and lowers the count by one, so exactly the computed
            // number is added.
            while (numberOfToBeAddedFc > 0.As(Unit.Number))
            {
                var accessory = SolutionFactory.CreateAccessory(frontConnectorMlfb);
                accessory.AddProperty("CreatedByAutoRule", bool.TrueString);
                module.Add(accessory, solutionGraph);

                numberOfToBeAddedFc -= 1.As(Unit.Number);
            }

            hasChanges = true;
        }

        // replace device only if there were changes
        if (hasChanges)
        {
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, this.FactLocator);
        }
    }

    public override void Then()
    {
        base.Then();

        this.FactLocator.Insert(new RulePassedFact <FrontConnectorCountChangeAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return this.IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
