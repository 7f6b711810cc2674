/*
 * Checks every device whose type id is in the Scalance set from
 * DeviceTypes.IndustrialCommunication and flags it when it reaches a redundant CPU without
 * carrying an HSync article. Redundant CPUs are looked for in two places: articles reachable
 * through NetworkExplorer from the device's own articles, and the articles behind interfaces
 * connected to the device's networks. A flagged device gets a violation and is retracted from
 * FactLocator and through RetractDeviceGraph; an unflagged one gets a conformity. When only adds
 * to the base check a call to IterateDevices with a predicate that accepts every device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

public class HSyncNotSupportedRule : BaseDeviceRule
{
    public HSyncNotSupportedRule()
    {
        RuleType = "Error";
    }

    public override void Then()
    {
        foreach (var device in SolutionGraph.GetDevices())
        {
            if (!DeviceTypes.IndustrialCommunication.GetAllScalance().Contains(device.DeviceTypeId))
            {
                continue;
            }

            var networks = device.GetNetworks(SolutionGraph).ToList();
            var networkExplorer = new NetworkExplorer();
            var connectedArticles = networks
                .SelectMany(network => NetworkHelper.GetConnectedNetworkInterfaces(SolutionGraph, network))
                .Select(networkInterface => NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface))
                .ToList();
            var deviceArticles = device.GetArticlesAll<Article>(SolutionGraph).ToList();
            // A device carrying any HSync article is skipped outright, so it gets neither a
            // violation nor a conformity entry.
            if (deviceArticles.Any(IsHSyncModule))
            {
                continue;
            }

            // Either source is enough: a redundant CPU reachable from the device's own articles or
            // one found behind a connected network interface flags the device.
            if (deviceArticles.SelectMany(article => networkExplorer.AllSubsequentConnectedArticles(SolutionGraph, article)).Any(IsRedundantCpu)
                || connectedArticles.Any(IsRedundantCpu))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
                FactLocator.Retract(device);
                RetractDeviceGraph(device);
            }
            else
            {
                SetConformity(device);
            }
        }
    }

    private bool IsHSyncModule(Article article)
    {
        // An article counts as an HSync module when its HSync property value is truthy.
        return ProductService.GetArticlePropertyValue(article.Mlfb, "HSync").IsTruthy();
    }

    private bool IsRedundantCpu(Article article)
    {
        // Both groups must match, so an article in Redundant but not in S71500Module is not
        // treated as a redundant CPU.
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "Redundant") && ProductService.IsMemberOfArticleGroup(article.Mlfb, "S71500Module");
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => true);
    }

    private void SetConformity(Device device)
    {
        Conformities.Add(new RuleConformity
        {
            Object = device,
            Rule = this
        });
    }
}
