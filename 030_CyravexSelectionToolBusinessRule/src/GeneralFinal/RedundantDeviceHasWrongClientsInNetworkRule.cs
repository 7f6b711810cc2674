/*
 * Warns for each highly available and redundant S7_1500 device that passes DeviceHasExactlyOneRing
 * and uses only CPU MRP interfaces in its ring, yet is not a fully valid MRP ring configuration.
 * Starting from the ring's start article, it collects the chain of connected articles that support
 * an MRP ring. It then takes their direct neighbours outside that chain, excluding the start
 * article. The neighbours that also lie in the ring name the devices reported, joined by newlines.
 * Every other device is recorded as conforming.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

//GF-S7-1500-032
public class RedundantDeviceHasWrongClientsInNetworkRule : MrpRingRequiringRuleBase
{
    public RedundantDeviceHasWrongClientsInNetworkRule()
    {
        RuleType = RuleTypes.Warning;
    }
    
    public override void Then()
    {
        MarkAsDone<RedundantDeviceHasWrongClientsInNetworkRule>();

        base.Then();
        
        foreach (var device in SolutionGraph.GetIdentifiables<Device>().Where(d => d.DeviceTypeId == "S7_1500" && Calculator.IsHighlyAvailableAndRedundant(d)))
        {
            if (DeviceHasExactlyOneRing(device) && RingCalculator.IsRingConfigurationWithOnlyCpusMrpNetworkInterfaces(SolutionGraph, device) && !RingCalculator.IsFullyValidMrpRingConfiguration(SolutionGraph, device))
            {
                var startArticle = RingCalculator.StartArticleOfMrpDevice(SolutionGraph, device);

                // Both predicates accept everything, so this is the whole ring, used only to limit
                // the reported neighbours to ring members.
                var allArticles = RingCalculator.ArticlesWithinRing(device, SolutionGraph, _ => true,
                    _ => true).ToHashSet();

                var supported = RingCalculator
                    .AllSubsequentConnectedArticles(SolutionGraph, startArticle, a => RingCalculator.SupportsMrpRing(a, SolutionGraph), RingCalculator.FilterNotMrpRingInterfaces(SolutionGraph))
                    .ToList();

                // Neighbours of supported articles that are not supported themselves mark where
                // MRP support stops. The start article is removed so it is not reported.
                var unsupported = supported.SelectMany(DirectlyConnectedArticles).Except(supported)
                    .Except(startArticle.Yield()).ToHashSet();

                var unsupportedDevices = allArticles.Intersect(unsupported).Select(article => article.GetDevice(SolutionGraph)).Distinct();
                var unsupportedDevicesText = string.Join("\n", unsupportedDevices.Select(unsupportedDevice => unsupportedDevice.Name));
                
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { device, unsupportedDevicesText }
                });
                
            }
            else
            {
                SetConformity(device);
            }
        }
    }

    /// <summary>
    /// Follows each network interface's ports to their connected ports and maps those ports back to
    /// owning articles. Interfaces without an article are dropped, and duplicates are removed at
    /// both interface and article level.
    /// </summary>
    private IEnumerable<Article> DirectlyConnectedArticles(Article article)
    {
        return article
            .GetNetworkInterfaces(SolutionGraph)
            .SelectMany(ni => NetworkHelper.GetPorts(SolutionGraph, ni))
            .SelectMany(p => NetworkExplorer.ConnectedPorts(SolutionGraph, p))
            .Select(p => NetworkHelper.GetNetworkInterface(SolutionGraph, p))
            .Distinct()
            .Select(ni => NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, ni))
            .Where(a => a != null)
            .Distinct();
    }
}
