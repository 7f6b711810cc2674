/*
 * Adds front connectors to the rack-plugged modules of S7-300 devices until each module has as
 * many as its article's FrontConnectorCount property asks for. For every module, the existing
 * connectors are found by article group and the shortfall is worked out. New accessories that copy
 * the first connector's Mlfb are then added to the global solution graph. If any module changed,
 * the device subgraph is rebuilt once after the loop.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_300.Auto;

public class FrontConnectorCountChangeAutoRule : BaseDeviceAutoRule
{
    public FrontConnectorCountChangeAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var selectionSolutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        var device = GetDevice(deviceGraph);
        var rebuild = false;
        foreach (var module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
        {
            var existingFrontConnector = module.GetSubArticlesDirect<Article>(deviceGraph).Where(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "FrontConnector")).ToList();

            // Modules with no front connector at all are skipped, since there is no Mlfb to copy
            // for new ones.
            if (!existingFrontConnector.Any()) continue;

            // A missing property counts as 1. For example, a count of 2 with one connector present
            // gives a difference of 1, so one connector is added.
            var frontConnectorCountInArticle = ProductService.GetArticlePropertyValue(module.Mlfb, "FrontConnectorCount").DefaultIfNull(1.As(Unit.Number))
                .AsInt();

            var frontConnectorDifferenceCount = frontConnectorCountInArticle - existingFrontConnector.Count;

            // A difference of zero or less leaves surplus connectors in place; this rule only adds
            // connectors.
            if (frontConnectorDifferenceCount < 1) continue;

            var frontConnectorMlfb = existingFrontConnector.First().Mlfb;

            while (frontConnectorDifferenceCount > 0)
            {
                var frontConnector = SolutionFactory.CreateAccessory(frontConnectorMlfb);
                frontConnector.AddProperty(nameof(ArticleProperties.Keys.CreatedByAutoRule), bool.TrueString);
                module.Add(frontConnector, selectionSolutionGraph);
                frontConnectorDifferenceCount--;
            }
            rebuild = true;
        }

        if (rebuild)
        {
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, selectionSolutionGraph, FactLocator);
        }
    }

    public override void Then()
    {
        base.Then();

        FactLocator.Insert(new RulePassedFact<FrontConnectorCountChangeAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => "S7_300" == d.DeviceTypeId);
    }
}
