/*
 * Gives each queued ET200_M device a rack and rack slots. When selects devices by type, and
 * OnDeviceSelected queues each device graph. Then either creates a rack for a device that has none
 * or adds slots to existing racks that have no slots, and it replaces the device subgraph only
 * when something changed. Afterwards Then inserts a RackExistsFact, which both redundancy auto
 * rules require in When, plus its own passed fact.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

/// <summary>
///     Rack anlegen.
/// </summary>
public class NotExistsRackAutoRule : BaseDeviceAutoRule
{
    public NotExistsRackAutoRule()
    {
        RuleType = "Auto";
    }

    /// <summary>
    /// A new rack starts with RackLength Auto, which MustChangedRackLengthAutoRule resolves to the
    /// shortest fitting rack. The initial article depends only on the active backplane bus flag.
    /// </summary>
    private void CreateNewRack(ISolutionGraph solutionGraph, Device device, bool activeBackplaneBus)
    {
        var mlfb = "6ES7390-1AB60-0AA0";

        if (activeBackplaneBus)
        {
            mlfb = "6ES7195-1GA00-0XA0";
        }

        var rack = solutionGraph.CreateRack(device, mlfb);
        ((KeyValueContainer<string, object>)rack).AddProperty("RackLength", "Auto");
        CreateSlots(solutionGraph, rack);
    }

    /// <summary>
    /// Returns true only when slots were created. A rack that already has any slot is left alone
    /// and yields false, so repeated runs do not add duplicate slots.
    /// </summary>
    private bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
    {
        if (rack.GetSlots(solutionGraph).Any())
        {
            return false;
        }

        var slots = Cyravex.Business.SelectionTool.Specific.IoSystems.M.Helper.CreateSlotNames();
        return solutionGraph.CreateSlots(rack, slots).Any();
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    /// <summary>
    ///     Aktion auf der Lösungsgraph.
    /// </summary>
    public override void Then()
    {
        base.Then();

        // Racks are created in the global graph, not in the queued device graph. A missing global
        // graph stops the rule with a NullReferenceException.
        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        if (solutionGraph == null)
        {
            throw new NullReferenceException(nameof(solutionGraph));
        }

        foreach (var whenResult in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(whenResult);

            var activeBackplaneBusPropValue = device.GetProperty("ActiveBackplaneBus") as string;
            var activeBackplaneBusAsBool = false;

            if (!string.IsNullOrEmpty(activeBackplaneBusPropValue))
            {
                bool.TryParse(activeBackplaneBusPropValue, out activeBackplaneBusAsBool);
            }

            // A device without racks gets a new one. Otherwise the subgraph is replaced only if at
            // least one existing rack received slots, so untouched devices are not rewritten.
            var racks = whenResult.GetRacks(device).ToList();

            if (!racks.Any())
            {
                CreateNewRack(solutionGraph, device, activeBackplaneBusAsBool);
                RuleHelper.ReplaceDeviceSubGraph(whenResult, device, this, solutionGraph, FactLocator);
            }
            else
            {
                var createdSlots = false;
                foreach (var rack in racks)
                {
                    if (CreateSlots(solutionGraph, rack))
                    {
                        createdSlots = true;
                    }
                }

                if (createdSlots)
                {
                    RuleHelper.ReplaceDeviceSubGraph(whenResult, device, this, solutionGraph, FactLocator);
                }
            }
        }

        FactLocator.Insert(new RackExistsFact(), this);
        FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
