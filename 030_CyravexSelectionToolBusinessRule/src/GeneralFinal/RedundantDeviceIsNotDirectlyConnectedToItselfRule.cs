/*
 * Warns for each highly available and redundant S7_1500 device that has a Cpu-group module plugged
 * in its racks but is not connected to itself within the hop count the MRP ring calculator allows.
 * Devices without a plugged CPU, or that do connect back to themselves, are recorded as
 * conforming.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

//GF-S7-1500-033
public class RedundantDeviceIsNotDirectlyConnectedToItselfRule : BaseDeviceRule
{
    /// <summary>
    /// Both calculator properties build a new instance on each access, so no state carries over
    /// between uses.
    /// </summary>
    private HighAvailabilityAndRedundancyCalculator Calculator => new();

    private MrpRingCalculator RingCalculator => new(ProductService);

    public RedundantDeviceIsNotDirectlyConnectedToItselfRule()
    {
        RuleType = RuleTypes.Warning;
    }

    public override void Then()
    {
        base.Then();

        MarkAsDone<RedundantDeviceIsNotDirectlyConnectedToItselfRule>();

        foreach (var device in SolutionGraph.GetIdentifiables<Device>().Where(d => d.DeviceTypeId == "S7_1500" && Calculator.IsHighlyAvailableAndRedundant(d)).Distinct())
        {
            // The hop limit is computed per device from the solution graph and passed to the
            // self-connection check.
            if (AreCpusPlugged(device) && !RingCalculator.IsConnectedToItself(SolutionGraph, device, RingCalculator.AllowedAmountOfHops(device, SolutionGraph)))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { device }
                });
            }
            else
            {
                Conformities.Add(new RuleConformity
                {
                    Object = device,
                    Rule = this
                });
            }
        }
    }

    private bool AreCpusPlugged(Device device) =>
        device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph)
            .Any(IsCpu);

    private bool IsCpu(IArticle article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");

    /// <summary>
    /// Adds no condition of its own and returns whatever the base When returns.
    /// </summary>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return true;
    }
}
