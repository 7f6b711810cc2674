/*
 * Keeps the PS slots of an ET200_M device's first rack in line with the device's
 * RedundantPowerSupply property. Then finds the rack's slot named PS. With redundancy on, it
 * ensures a second PS slot directly after that slot and mirrors the first PS module into it. With
 * redundancy off, it removes the second slot and its module. The device's subgraph is then
 * replaced in the global graph, and the rule runs only after a RackExistsFact exists.
 */
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

/// <summary>
///     Soll die Power Supply redundant ausgelegt werden?
///     Dann muss ein Platz im Rack existieren.
/// </summary>
public class RedundantPowerSupplyModuleAutoRule : BaseDeviceAutoRule
{
    public const string PsSlotName = "PS";

    public RedundantPowerSupplyModuleAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraintViolation { Object = deviceGraph, Rule = this });
    }

    public override void Then()
    {
        base.Then();

        var deviceGraph = GetWhenResultObjects<ISolutionGraph>();
        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        foreach (var whenResult in deviceGraph)
        {
            var device = GetDevice(whenResult);

            if (null == device)
            {
                throw new RuleException(this, "missing device");
            }

            // Only the first unplugged rack is handled. Devices without a rack or without a PS
            // slot are skipped, and their subgraph is not replaced.
            var rack = device.GetArticlesUnplugged<Rack>(whenResult).FirstOrDefault();

            if (rack == null)
            {
                continue;
            }

            var redundantPsHint = device.GetStringProperty("RedundantPowerSupply");
            var slots = rack.GetSlots(whenResult).ToList();
            var psSlot = slots.FirstOrDefault(s => s.Name == PsSlotName);

            if (psSlot == null)
            {
                continue;
            }

            // Redundancy is on only for the exact string "True" that true.ToString() yields.
            // "true", null or anything else takes the removal path.
            if (redundantPsHint == true.ToString())
            {
                // Ein zusätzlicher PS-Slot muss hinzugefügt werden.
                if (!HasAdditionalPsSlot(slots))
                {
                    var slot = SolutionFactory.CreateSlot(PsSlotName);
                    rack.InsertSlot(slot, psSlot.SlotPositionInRack + 1, SolutionGraph);
                }

                var additionalPsSlot = rack.GetSlot(psSlot.SlotPositionInRack + 1, SolutionGraph);
                var psModule = psSlot.PluggedModule(whenResult);
                var additionalPsModule = additionalPsSlot.PluggedModule(SolutionGraph);

                // With both slots empty there is nothing to mirror, so this device also skips the
                // subgraph replacement.
                if (null == psModule && null == additionalPsModule)
                {
                    continue;
                }

                ChangePsSlotAndModule(psModule, additionalPsModule, additionalPsSlot);
            }
            else
            {
                if (HasAdditionalPsSlot(slots))
                {
                    RemoveAdditionalSlotAndModule(rack, psSlot);
                }
            }

            RuleHelper.ReplaceDeviceSubGraph(whenResult, device, this, solutionGraph, FactLocator);
        }

        MarkAsDone<RedundantPowerSupplyModuleAutoRule>();
    }

    /// <summary>
    /// Expects the extra PS slot right after the first one, where Then inserts it. Any module in
    /// that slot is removed before the slot itself.
    /// </summary>
    private void RemoveAdditionalSlotAndModule(Rack rack, Slot psSlot)
    {
        var additionalSlot = rack.GetSlot(psSlot.SlotPositionInRack + 1, SolutionGraph);
        var additionalModule = additionalSlot.PluggedModule(SolutionGraph);

        if (additionalModule != null)
        {
            SolutionGraph.Remove(additionalModule);
        }

        rack.RemoveSlot(additionalSlot, SolutionGraph);
    }

    /// <summary>
    /// Makes the second PS slot match the first: copy the module when only the first slot is
    /// plugged, remove the copy when the first is empty, and replace it when the article numbers
    /// differ. Equal articles are left alone. Then has already skipped the case where both are
    /// empty, so additionalPsModule is non-null in the last two branches.
    /// </summary>
    private void ChangePsSlotAndModule(Module psModule, Module additionalPsModule, Slot additionalPsSlot)
    {
        if (psModule != null && additionalPsModule == null)
        {
            SolutionGraph.CreateModule(additionalPsSlot, psModule.Mlfb);
        }
        else if (psModule == null)
        {
            SolutionGraph.Remove(additionalPsModule);
        }
        else if (psModule.Mlfb != additionalPsModule.Mlfb)
        {
            SolutionGraph.Remove(additionalPsModule);
            SolutionGraph.CreateModule(additionalPsSlot, psModule.Mlfb);
        }
    }

    /// <summary>
    /// More than one slot named PS means the redundant slot already exists.
    /// </summary>
    private static bool HasAdditionalPsSlot(List<Slot> slots)
    {
        return slots.Count(s => s.Name == PsSlotName) > 1;
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Requires the RackExistsFact that NotExistsRackAutoRule inserts, so racks and their PS
        // slots are present before this rule runs.
        if (!FactLocator.Resolve<IRackExistsFact>(this).Any())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
