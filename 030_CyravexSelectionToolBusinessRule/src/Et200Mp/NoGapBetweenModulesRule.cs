/*
 * Warns about an empty slot followed by an occupied one in an ET200_MP rack, unless the device's
 * ActiveBackplaneBus property is truthy. Detection reports at most one gap per rack. Correct later
 * moves the module behind the reported slot back into a free slot.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class NoGapBetweenModulesRule : BaseDeviceRuleEt200Mp, IRuleConstraintViolationCorrection
{
	public NoGapBetweenModulesRule()
	{
		RuleType = "Warning";
	}

	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		Device device = GetDevice(deviceGraph);
		if (null == device)
		{
			return;
		}
		if (device.GetProperty("ActiveBackplaneBus").IsTruthy())
		{
			return;
		}
		foreach (Rack rack in deviceGraph.GetRacks(device))
		{
			System.Collections.Generic.List<Slot> slots = rack.GetSlots(deviceGraph).ToList();
			int emptySlotCount = 0;
			Slot emptySlot = null;
			// Scanning starts at index 2, so the first two slots of each rack are never checked.
			// Because the first occupied slot after an empty one breaks the loop, the reported
			// emptySlot is always slots[i - 1]. For example, [x,x,_,_,x] reports slot 3 as both
			// Object and involved slot.
			for (int i = 2; i < slots.Count; i++)
			{
				int articleCount = slots[i].GetArticlesAll(deviceGraph).Count();
				if (articleCount > 0 && emptySlotCount > 0)
				{
					ConstraintViolations.Add(new RuleConstraintViolation
					{
						Parent = device,
						Object = emptySlot,
						Rule = this,
						InvolvedObjects = new object[1] { slots[i - 1] }
					});
					break;
				}
				if (articleCount == 0)
				{
					emptySlotCount++;
					emptySlot = slots[i];
				}
			}
		}
	}

	public override bool When()
	{
		if (!base.When())
		{
			return false;
		}
		return IterateDevices((Device d) => "ET200_MP" == d.DeviceTypeId);
	}

	public bool Correct(RuleConstraintViolation violation)
	{
		if (violation == null)
		{
			throw new Exception("violation is null");
		}
		if (!(violation.Object is Slot startSlot))
		{
			throw new Exception("object in the violation is not from the type of slot.");
		}
		ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
		// The rack is taken from the slot's Source, while the graph is resolved globally from
		// FactLocator rather than read from the violation.
		if (!(startSlot.Source is Rack rack))
		{
			throw new Exception("The rack is null.");
		}
		int startSlotPosition = startSlot.SlotPositionInRack;
		System.Collections.Generic.List<Slot> list = (from slot in solutionGraph.GetSlots(rack)
			where slot.SlotPositionInRack <= startSlotPosition && (null == solutionGraph.GetModule(slot))
			orderby slot.SlotPositionInRack
			select slot).ToList();
		Slot successorSlot = startSlot.GetSuccessorSlot(solutionGraph);
		// The start slot is used if it is empty, otherwise the lowest empty slot at or before it.
		// With no successor or no empty slot, nothing moves, but true is still returned.
		if (null != successorSlot && list.Count > 0)
		{
			Module module = solutionGraph.GetModule(successorSlot);
			(list.FirstOrDefault((Slot slot) => slot.SlotPositionInRack == startSlotPosition) ?? list.First()).RePlug(module, solutionGraph);
		}
		return true;
	}
}
