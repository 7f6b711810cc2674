using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SimaticCfu;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SIMATIC_CFU.Auto;

/// <summary>
/// Automatically creates a Rack and corresponding Slots when none exist
/// </summary>
public class NotExistsRackAutoRule : BaseDeviceRuleSimaticCfu
{
    /// <summary>
    /// Constructor, set the rule type
    /// </summary>
    public NotExistsRackAutoRule()
    {
        RuleType = Rule.RuleTypes.Auto;
    }

    /// <summary>
    /// Creates a new Rack with Slots if none exists, otherwise creates missing Slots in the existing Racks
    /// </summary>
    /// <param name="deviceGraph">the selected system</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var ruleCheckSuccessful = false;
        var device = GetDevice(deviceGraph);
        // The racks are materialized first because the graph is changed inside the loop.
        var racks = deviceGraph.GetRacks(device).ToList();
        if (!racks.Any())
        {
            // A device without racks gets a new rack with slots and always counts as changed.
            SimaticCfuHelper.CreateRackAndSlots(ProductService, SolutionGraph, device);
            ruleCheckSuccessful = true;
        }
        else
        {
            foreach (var rack in racks)
            {
                // Every rack is visited even after one has changed, so all missing slots are
                // filled in one pass.
                if (SimaticCfuHelper.CreateSlots(SolutionGraph, rack))
                    ruleCheckSuccessful = true;
            }
        }
        // The subgraph is replaced only when something was created, which stops the rule from
        // looping on an unchanged device.
        if (ruleCheckSuccessful)
        {
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }
    }

    /// <summary>
    /// Matches when base rule is valid. Iterates the SIMATIC_CFU devices and marks this rule as done.
    /// </summary>
    /// <returns>True if base rule is ok</returns>
    public override bool When()
    {
        if (!base.When())
            return false;

        // The result is ignored, so this rule matches and marks itself done even when no
        // SIMATIC_CFU device exists.
        IterateDevices(deviceType => deviceType.DeviceTypeId == "SIMATIC_CFU");

        // This done mark gates AllAutoRulesCompletedRule in the same namespace.
        MarkAsDone<NotExistsRackAutoRule>();
        return true;
    }
}
