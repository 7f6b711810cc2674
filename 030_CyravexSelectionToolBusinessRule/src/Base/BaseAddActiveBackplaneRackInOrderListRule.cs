namespace Cyravex.SelectionTool.Business.Rules.Base;

using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs.Et200Mp;
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Base rule that adds or swaps the active backplane bus rack at the root device (connection module).
/// </summary>
/// <remarks>
/// The base backplane bus rack is always added to the device when the "ActiveBackplaneBus" property
/// is true and it swaps the rack to the expected one, if there are any racks which do not match the expected one.
/// The reason for swapping the racks is simple: Once the customer has added a rack and edited its slots, we
/// want to prevent that the rack is swapped for a different one, which would delete all the slot modifications.
/// </remarks>
public abstract class BaseAddActiveBackplaneRackInOrderListRule : BaseDeviceAutoRule
{
    /// <summary>
    /// Condition for the rule.
    /// </summary>
    /// <param name="deviceGraph">The device graph <see cref="ISolutionGraph"/> on which the rule was triggered.</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        base.OnDeviceSelected(deviceGraph);

        var device = GetDevice(deviceGraph);

        var expectedRackMlfb = BackplaneBusMlfb(device);

        var isActiveBackplaneBusEnabled = IsActiveBackplaneBusEnabled(device);
        // A rack counts as wrong if its MLFB differs from the expected one, or if the backplane
        // bus is off; then every such rack is wrong.
        var wrongRacks =
            GetActiveBackplaneBusRacks(device)
            .Where(a => !a.Mlfb.Equals(expectedRackMlfb) || !isActiveBackplaneBusEnabled).ToList();
        // Records whether racks were removed, so the device graph is refreshed even when nothing
        // is added afterwards.
        var didWrongRackCountDevice = false;
        if (wrongRacks.Any())
        {
            foreach (var rack in wrongRacks)
            {
                this.SolutionGraph.Remove(rack);
            }
            didWrongRackCountDevice = true;
        }

        // If enough matching racks already remain, or the bus is disabled, nothing is added; this keeps
        // the slot edits on the existing rack.
        var requiredRackCount = IsHighAvailabilityAndRedundancyEnabled(device) ? 2 : 1;
        var existingRackCount = GetActiveBackplaneBusRacks(device).Count(a => a.Mlfb.Equals(expectedRackMlfb, StringComparison.CurrentCultureIgnoreCase));
        if (existingRackCount >= requiredRackCount || !isActiveBackplaneBusEnabled)
        {
            if (didWrongRackCountDevice)
            {
                UpdateDeviceGraphForOtherRules(device);
            }

            return;
        }

        // High availability needs two racks, otherwise one; only the missing racks are added.
        var numberOfRacksToAdd = requiredRackCount - existingRackCount;
        for (var rackIndex = 0; rackIndex < numberOfRacksToAdd; rackIndex++)
        {
            // IsOrder marks the rack as an item for the order list.
            var rack = new Accessory(expectedRackMlfb) { IsOrder = true };
            device.Add(rack, this.SolutionGraph);
        }

        UpdateDeviceGraphForOtherRules(device);
    }

    /// <summary>
    /// Returns the expected base backplane bus rack MLFB based on the device configuration.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <returns>The expected base backplane bus rack MLFB based on the device configuration.</returns>
    private static string BackplaneBusMlfb(Device device)
    {
        var isSiplusExtreme = IsSiplusExtremeEnabled(device);

        // A missing slot count becomes 0, which falls to the default (16-slot) case.
        return RackMlfb(device.GetKeyValueAsInt("ActiveBackplaneBusSlots").GetValueOrDefault(), isSiplusExtreme);
    }

    /// <summary>
    /// Gets the base backplane bus rack MLFB for the specified slot count and variant.
    /// </summary>
    /// <param name="backplaneBusSlots">The amount of available backplane bus slots.</param>
    /// <param name="isSiplusExtreme">Flag indicating if the Siplus Extreme version of the rack should be used.</param>
    /// <returns>The base backplane bus rack MLFB for the specified slot count and variant.</returns>
    private static string RackMlfb(int backplaneBusSlots, bool isSiplusExtreme)
    {
        switch (backplaneBusSlots)
        {
            case 8:
                return isSiplusExtreme
                    ? "6AG2590-0BD00-4AA0"
                    : "6ES7590-0BH00-0AA0";
            case 12:
                return isSiplusExtreme
                    ? "6AG1590-0BL00-7AA0"
                    : "6ES7590-0BL00-0AA0";
            // Any slot count other than 8 or 12, including 0, yields the 16-slot MLFB.
            case 16:
            default:
                return isSiplusExtreme
                    ? "6AG2590-0BD00-4AA0"
                    : "6ES7590-0BD00-0AA0";
        }
    }

    /// <summary>
    /// Determines whether the device already has an active backplane bus rack that matches the expected one.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="expectedMlfb">The expected active backplane rack MLFB.</param>
    /// <returns><c>true</c> if the specified device already has an active backplane bus rack; otherwise, <c>false</c>.</returns>
    private bool AlreadyHasActiveBackplaneBusRack(Device device, string expectedMlfb)
    {
        // Case-insensitive match, so MLFB casing differences do not cause a duplicate rack to be
        // added.
        return this.GetActiveBackplaneBusRacks(device).Any(a => a.Mlfb.Equals(expectedMlfb, StringComparison.CurrentCultureIgnoreCase));
    }

    /// <summary>
    /// Determines whether the specified device has the backplane bus property active.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <returns><c>true</c> if specified device has the backplane bus property active; otherwise, <c>false</c>.</returns>
    private static bool IsActiveBackplaneBusEnabled(Device device)
    {
        return device.GetProperty("ActiveBackplaneBus").IsTruthy();
    }
    
    /// <summary>
    /// Determines whether the specified device has the HighAvailabilityAndRedundancy property active.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <returns><c>true</c> if specified device has the HighAvailabilityAndRedundancy property active; otherwise, <c>false</c>.</returns>
    private static bool IsHighAvailabilityAndRedundancyEnabled(Device device)
    {
        return device.GetProperty("HighAvailabilityAndRedundancy").IsTruthy();
    }

    
    /// <summary>
    /// Determines whether the specified device has the siplus extreme catalog property active.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <returns><c>true</c> if specified device has siplus extreme catalog property active; otherwise, <c>false</c>.</returns>
    private static bool IsSiplusExtremeEnabled(Device device)
    {
        return device.GetProperty("SiplusCatalog").IsTruthy();
    }
    
    /// <summary>
    /// Gets the active backplane bus racks, that are in the graph.
    /// </summary>
    /// <param name="device">The device <see cref="Device" />.</param>
    /// <returns>Returns racks that are in the graph.</returns>
    private IEnumerable<Accessory> GetActiveBackplaneBusRacks(Device device)
    {
        // Only order-list accessories whose MLFB is in the known active backplane rack list are
        // counted, compared case-insensitively.
        return device.GetArticlesAllWithOrderOnly<Accessory>(this.SolutionGraph, false)
            .Where(r => Racks.ActiveBackplaneRacks().Contains(r.Mlfb, StringComparer.InvariantCultureIgnoreCase));
    }
}
