/*
 * For each S7_1500 device in CorrectMrpDevices, warns when other Cpu-group articles in its MRP
 * ring network connect to the device's first CPU without a PnPnCoupler article on the way. The
 * check is skipped when that CPU's product data marks NoIncreasedSyncLoadForConnectedPLCs as
 * truthy. Devices outside CorrectMrpDevices, devices without CPUs and devices without offending
 * PLCs are recorded as conforming. A violation carries the devices holding the offending PLCs plus
 * their names joined by newlines.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.Rules;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

//GF-S7-1500-030
public class RedundantDeviceHasPlcInRingCausingHigherSyncLoadRule : MrpRingRequiringRuleBase, IAcknowledgeableRule
{


    public RedundantDeviceHasPlcInRingCausingHigherSyncLoadRule()
    {
        RuleType = RuleTypes.Warning;
    }

    public override void Then()
    {
        MarkAsDone<RedundantDeviceHasPlcInRingCausingHigherSyncLoadRule>();

        base.Then();

        foreach (var device in S71500Devices)
        {

            if (!CorrectMrpDevices.Contains(device))
            {
                SetConformity(device);
                continue;
            }

            var allCpus = device.GetArticlesAllPluggedInRacks<Article>(SolutionGraph).Where(IsCpu).ToList();

            if (!allCpus.Any())
            {
                SetConformity(device);
                continue;
            }

            // Only the first CPU found is used, both as the path target and as the source of the
            // sync-load property.
            var cpu = allCpus.First();

            // Ring articles are deduplicated and the device's own CPUs removed. Each remaining
            // article is expanded to its related articles on its own device, and the result is
            // kept only for Cpu-group articles whose paths to the CPU avoid couplers.
            var offendingPlcs = RingCalculator
                .ArticlesWithinMrpRingNetwork(device, SolutionGraph)
                .Distinct()
                .Except(allCpus)
                .SelectMany(RelevantArticles)
                .Where(IsPlc)
                .Distinct()
                .Where(plc => ConnectsToCpuWithoutPnPnCoupler(plc, cpu))
                .ToList();

            if (SupportsPlcsWithinRing(cpu) || !offendingPlcs.Any())
            {
                SetConformity(device);
                continue;
            }

            var affectedDevices = offendingPlcs
                .Select(a => a.GetDevice(SolutionGraph))
                .Distinct()
                .ToList();

            var affectedDevicesMessage = string.Join("\n", affectedDevices.Select(d => d.Name));

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { affectedDevices, affectedDevicesMessage }
            });
        }
    }

    private IEnumerable<Article> RelevantArticles(Article referenceArticle)
    {
        var involvedDevice = referenceArticle.GetDevice(SolutionGraph);

        return NetworkExplorer.OtherRelevantArticles(
            SolutionGraph,
            referenceArticle,
            involvedDevice);
    }

    /// <summary>
    /// True when every path from plc to cpu is free of PnPnCoupler articles. If no path exists, All
    /// returns true.
    /// </summary>
    private bool ConnectsToCpuWithoutPnPnCoupler(Article plc, Article cpu) =>
        NetworkExplorer.AllWaysFromTo(SolutionGraph, plc, cpu).All(way => !way.Any(IsPnPn));

    private bool IsPnPn(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "PnPnCoupler");

    private bool SupportsPlcsWithinRing(Article article) =>
        ProductService.GetArticlePropertyValue(article.Mlfb, "NoIncreasedSyncLoadForConnectedPLCs").IsTruthy();

    private bool IsPlc(IArticle article) =>
        ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");
}
