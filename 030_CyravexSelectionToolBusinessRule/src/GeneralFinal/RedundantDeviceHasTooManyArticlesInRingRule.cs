/*
 * For each S7_1500 device in CorrectMrpDevices, warns when its MRP ring holds more occupants than
 * the ring calculator allows for that device. Ring articles are deduplicated and grouped by owning
 * device. Within a group, articles that the network explorer relates to one another count once,
 * and a device whose type is in the GetAllScalance list counts once in total. Devices within the
 * limit are recorded as conforming, and a violation carries the device and the allowed maximum.
 */
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.Network;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Collections;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

//GF-S7-1500-031
public class RedundantDeviceHasTooManyArticlesInRingRule : MrpRingRequiringRuleBase, IAcknowledgeableRule
{


    public RedundantDeviceHasTooManyArticlesInRingRule()
    {
        RuleType = RuleTypes.Warning;
    }

    public override void Then()
    {
        MarkAsDone<RedundantDeviceHasTooManyArticlesInRingRule>();

        base.Then();

        foreach (var device in S71500Devices)
        {
            if (!CorrectMrpDevices.Contains(device))
            {
                SetConformity(device);
                continue;
            }

            var maxAmount = RingCalculator.MaxAmountOfAllowedArticlesInsideMrpRing(device, SolutionGraph);

            var occupationsWithLogicallySameItemsOmitted = RingCalculator
                .ArticlesWithinMrpRing(device, SolutionGraph)
                .Distinct()
                .GroupBy(a => a.GetDevice(SolutionGraph))
                .SelectMany(OmitMultipleArticlesOfLogicallySameItem)
                .Count();

            if (occupationsWithLogicallySameItemsOmitted <= maxAmount)
            {
                SetConformity(device);
                continue;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { device, maxAmount }
            });
        }
    }

    /// <summary>
    /// Each yielded article removes its related articles from the working list, so they are not
    /// yielded later. Example: for A, B, C where B is related to A, the method yields A and C, a
    /// count of 2.
    /// </summary>
    private IEnumerable<Article> OmitMultipleArticlesOfLogicallySameItem(IGrouping<Device, Article> deviceGroup)
    {
        if (IsScalance(deviceGroup.Key))
        {
            yield return deviceGroup.First();
            yield break;
        }

        var asList = deviceGroup.ToList();

        for (var i = 0; i < asList.Count; i++)
        {
            var currentArticle = asList[i];

            var otherArticles = NetworkExplorer.OtherRelevantArticles(SolutionGraph, currentArticle, deviceGroup.Key).Distinct();
            foreach (var other in otherArticles.Where(x => x != currentArticle))
                asList.Remove(other);

            yield return currentArticle;
        }
    }

    /// <summary>
    /// A null group key is treated as non-matching. Otherwise the device type id is compared
    /// against the GetAllScalance list.
    /// </summary>
    private bool IsScalance(Device device)
    {
        return device != null && DeviceTypes.IndustrialCommunication.GetAllScalance().Any(x => x.Equals(device.DeviceTypeId));
    }
}
