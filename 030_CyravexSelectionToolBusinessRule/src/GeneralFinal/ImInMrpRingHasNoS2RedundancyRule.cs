/*
 * Reports, as information, ET200_SP and ET200_MP devices whose interface modules tied to an MRP
 * ring lack a truthy ProfinetSystemRedundancyS2 property. Ring membership comes from
 * MrpDeviceHasExactlyOneCorrectRingFact facts, whose ring articles are grouped by their owning
 * device; for each relevant device, the interface modules related to those articles through
 * NetworkExplorer.OtherRelevantArticles are checked.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.Facts;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

public class ImInMrpRingHasNoS2RedundancyRule : MrpRingRequiringRuleBase
{
    public ImInMrpRingHasNoS2RedundancyRule()
    {
        RuleType = "Info";
    }

    public override void Then()
    {
        MarkAsDone<ImInMrpRingHasNoS2RedundancyRule>();
        var devices = SolutionGraph.GetDevices().Where(IsRelevant).ToList();
        var grouped = ArticlesInMrpRingsGroupedByTheirDevice();
        foreach (var device in devices)
        {
            // One violating interface module is enough for the whole device to be flagged.
            if (ViolatingArticles(device, grouped).ToList().Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            }
            else
            {
                SetConformity(device);
            }
        }
    }

    private Dictionary<Device, IEnumerable<Article>> ArticlesInMrpRingsGroupedByTheirDevice()
    {
        // Distinct keeps an article listed by several facts from being checked twice, and only
        // ET200_SP or ET200_MP owners are kept as keys.
        return FactLocator.Facts.OfType<MrpDeviceHasExactlyOneCorrectRingFact>()
            .SelectMany(f => f.ArticlesDirectlyInRing).Distinct().GroupBy(a => a.GetDevice(SolutionGraph))
            .Where(g => IsRelevant(g.Key)).ToDictionary(g => g.Key, g => g.AsEnumerable());
    }

    private IEnumerable<Article> ViolatingArticles(Device device,
        IReadOnlyDictionary<Device, IEnumerable<Article>> articleInRingsGroupedByDevice)
    {
        // A relevant device with no article in any ring yields no violating articles and therefore
        // gets a conformity.
        if (!articleInRingsGroupedByDevice.TryGetValue(device, out var ofThatDevice))
        {
            return [];
        }

        return ofThatDevice.SelectMany(a => RelevantRelatedArticlesOfArticleInRing(a, device)).Where(IsViolatingRule);
    }

    private bool IsViolatingRule(Article article)
    {
        // An interface module whose ProfinetSystemRedundancyS2 value is not truthy counts as
        // violating.
        return !ProductService.GetPropertyValueById(article.Mlfb, "ProfinetSystemRedundancyS2", false).IsTruthy();
    }

    private IEnumerable<Article> RelevantRelatedArticlesOfArticleInRing(Article article, Device device)
    {
        return NetworkExplorer.OtherRelevantArticles(SolutionGraph, article, device).Where(IsRelevant);
    }

    private bool IsRelevant(Device device)
    {
        return device.DeviceTypeId is "ET200_SP" or "ET200_MP";
    }

    private bool IsRelevant(Article article)
    {
        // Related articles are only checked when they are in the Interfacemodule group.
        return IsIm(article);
    }

    private bool IsIm(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule");
    }
}
