namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto;

using Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

/// <summary>
/// Set rack infos in specific devices.
/// </summary>
public class SetRackInfosAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// Called when a device was selected.
    /// </summary>
    /// <param name="deviceGraph">The device graph.</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    /// <summary>
    /// Raise the error.
    /// </summary>
    public override void Then()
    {
        foreach (var when in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(when);

            // Only unplugged racks get slots assigned here.
            var racks = device.GetArticlesUnplugged<Rack>(when);

            var hasDeviceChanged = false;

            foreach (var rack in racks)
            {
                RuleHelper.SetAndChangeSlots(ProductService, SolutionGraph, device, rack, out var hasChanged);

                // The flag stays true once any rack changed, so the subgraph is replaced at most
                // once per device.
                hasDeviceChanged |= hasChanged;
            }

            if (hasDeviceChanged)
            {
                // The device subgraph is replaced only when something changed, which avoids
                // needless graph churn.
                RuleHelper.ReplaceDeviceSubGraph(when, device, this, SolutionGraph, FactLocator);
            }
        }

        // Marked done even when no device was processed, so dependent rules are not blocked.
        MarkAsDone<SetRackInfosAutoRule>();
    }

    /// <summary>
    /// Condition for the rule.
    /// </summary>
    /// <returns><c>True</c> if the rule was triggered, otherwise <c>false</c>.</returns>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => d.DeviceTypeId is "ComfortPanelPro" or "UnifiedComfortPanelPro");
    }
}
