/*
 * Auto rules that reshape the rack of ET200_S devices in the solution graph and derive load-group
 * facts for them. Each rule's When passes IterateDevices a filter on DeviceTypeId "ET200_S".
 * OnDeviceSelected queues RuleConstraints in WhenResults, and Then reads them back by shape (an
 * object array of a fixed length, or a bare Device), skipping entries that don't match. Then makes
 * its edits on the global ISolutionGraph resolved from FactLocator, reads from the per-device
 * graph carried in the constraint, and hands both to RuleHelper.ReplaceDeviceSubGraph afterwards.
 * Every Then ends by inserting a RulePassedFact for its own rule type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using Cyravex.SelectionTool.Business.Rules.Facts;
using LoadGroupHelper = Cyravex.Business.SelectionTool.Specific.IoSystems.S.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto
{
	public class ChangeSlotCountByImAutoRule : BaseDeviceAutoRule
	{
		private const string ProfibusImSlotName = "2";

		private const string ProfinetImSlotName = "0";

		public ChangeSlotCountByImAutoRule()
		{
			base.RuleType = "Auto";
		}

		/// <summary>
		/// Counts named slots to the right of currentSlot, skipping nameless slots and any slot
		/// that shares currentSlot's name; OnDeviceSelected compares this count with the interface
		/// module's MaxModuleCount.
		/// </summary>
		private int CountRightSlots(Slot currentSlot, Rack rack, ISolutionGraph deviceGraph)
		{
			return deviceGraph.GetSlots(rack).Count((Slot slot) => slot.SlotPositionInRack > currentSlot.SlotPositionInRack && slot.Name != currentSlot.Name && !string.IsNullOrEmpty(slot.Name));
		}

		private void CreateNewSlots(Rack currentRack, ISolutionGraph solutionGraph, int newSlotCount)
		{
			// New slots continue the running number after the highest numbered slot name left
			// in the rack.
			int slotPosition = currentRack.GetSlots(solutionGraph, false).Select((Slot s) => int.TryParse(s.Name, out int number) ? number : 0).DefaultIfEmpty(0).Max();
			// Names that don't parse as integers count as 0, and a rack without slots also starts
			// from 0, so the first new slot is "1". Example: names "0" to "3" give 3, and
			// newSlotCount 2 adds slots "4" and "5". A newSlotCount of zero or less adds nothing.
			for (int i = 0; i < newSlotCount; i++)
			{
				slotPosition++;
				Slot slot = SolutionFactory.CreateSlot((slotPosition).ToString("d"));
				currentRack.Add(slot, solutionGraph);
			}
		}

		/// <summary>
		/// True when currentSlot is the last slot by position, or when every slot after it holds no
		/// articles; OnDeviceSelected leaves the rack unchanged on a false result.
		/// </summary>
		private bool IsRightSlotsEmpty(Slot currentSlot, Rack currentRack, ISolutionGraph deviceGraph)
		{
			int slotCount = deviceGraph.GetSlots(currentRack).Count();
			// With positions counted from 0, position + 1 equal to the slot count means nothing
			// lies to the right.
			if (currentSlot.SlotPositionInRack + 1 == slotCount)
			{
				return true;
			}
			return (from slot in deviceGraph.GetSlots(currentRack)
				where slot.SlotPositionInRack > currentSlot.SlotPositionInRack
				select slot)?.Select((Slot slot) => slot.GetArticlesAll(deviceGraph, false)).All((IEnumerable<Article> articles) => !articles.Any()) ?? false;
		}

		/// <summary>
		/// Picks the interface module whose incoming slot is named "2" or "0", taking the rightmost
		/// one when several match. It then works out how many named slots the rack should hold
		/// behind that module and queues a constraint if the count differs.
		/// </summary>
		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			Device device = GetDevice(deviceGraph);
			Rack rack = deviceGraph.GetRacks(device).FirstOrDefault();
			if (null == rack)
			{
				return;
			}
			Module im = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService).Where((Module im) => im.GetSlotsIncoming(deviceGraph).Any((Slot s) => s.Name == "2" || s.Name == "0")).OrderByDescending((Module im) => im.GetSlotsIncoming(deviceGraph).First().SlotPositionInRack).FirstOrDefault();
			if (null == im)
			{
				return;
			}
			Slot currentSlot = im.GetSlotsIncoming(deviceGraph).FirstOrDefault();
			if (null == currentSlot)
			{
				return;
			}
			int imSlotPosition = currentSlot.SlotPositionInRack;
			int imMaxModuleCount = ProductService.GetArticlePropertyValue(im.Mlfb, "MaxModuleCount").AsInt();
			int maxSlotCount = rack.GetSlots(deviceGraph, false).Count((Slot s) => !string.IsNullOrEmpty(s.Name));
			// Example: a module at position 2 with MaxModuleCount 4, in a rack of 10 named slots,
			// gives position 6. Slots 7 to 9 must then be empty. CountRightSlots returns 7, so the
			// constraint carries 4 - 10 + 1 = -5.
			int rightSlotPosition = imSlotPosition + imMaxModuleCount;
			Slot rightSlot = rack.GetSlot(rightSlotPosition, deviceGraph);
			// When the rack is too short for that position, the last named slot is used instead
			// and no emptiness check is made. Example: 5 named slots, module at position 2,
			// MaxModuleCount 6 gives position 8, which falls back to position 4. Two slots are
			// counted to the right, so 6 - 5 + 1 = 2 new slots are queued.
			if (null == rightSlot)
			{
				rightSlot = rack.GetSlot(maxSlotCount - 1, deviceGraph);
			}
			else
			{
				if (!IsRightSlotsEmpty(rightSlot, rack, deviceGraph))
				{
					return;
				}
			}
			int rightSlotCount = CountRightSlots(currentSlot, rack, deviceGraph);
			if (rightSlotCount != imMaxModuleCount)
			{
				// The layout (graph, device, slot count, cut-off slot, rack) must match the
				// five-element unpacking in Then.
				base.WhenResults.Add(new RuleConstraint(new object[5] { deviceGraph, device, imMaxModuleCount - maxSlotCount + 1, rightSlot, rack }, this));
			}
		}

		/// <summary>
		/// Removes every slot positioned after currentSlot, named or nameless. The query is
		/// materialised into a list before RemoveSlots runs, so the rack is not enumerated while it
		/// changes.
		/// </summary>
		private void RemoveAllRightSlots(Slot currentSlot, Rack currentRack, ISolutionGraph solutionGraph)
		{
			List<Slot> slotsForRemove = (from slot in currentRack.GetSlots(solutionGraph, false).ToList()
				where slot.SlotPositionInRack > currentSlot.SlotPositionInRack
				select slot).ToList();
			currentRack.RemoveSlots(slotsForRemove, solutionGraph);
		}

		/// <summary>
		/// Cuts the rack back to the slot chosen in OnDeviceSelected, then appends freshly numbered
		/// slots for a positive count. A zero or negative count, as in the 10-slot example, only
		/// removes.
		/// </summary>
		public override void Then()
		{
			base.Then();
			ISolutionGraph solutionGraph = base.FactLocator.ResolveGlobal<ISolutionGraph>();
			foreach (object[] whenResultObject in GetWhenResultObjects<object[]>())
			{
				if (whenResultObject.Length != 5)
				{
					continue;
				}
				ISolutionGraph? solutionGraph2 = whenResultObject[0] as ISolutionGraph;
				Device device = whenResultObject[1] as Device;
				int slotCount = System.Convert.ToInt32(whenResultObject[2]);
				Slot slot = whenResultObject[3] as Slot;
				Rack currentRack = whenResultObject[4] as Rack;
				if (solutionGraph2 != null && null != device && null != slot && null != currentRack)
				{
					if (slotCount == 0)
					{
						RemoveAllRightSlots(slot, currentRack, solutionGraph);
					}
					else
					{
						RemoveAllRightSlots(slot, currentRack, solutionGraph);
						CreateNewSlots(currentRack, solutionGraph, slotCount);
					}
					// Runs for every entry that unpacks cleanly, even when nothing was removed or
					// added.
					RuleHelper.ReplaceDeviceSubGraph(solutionGraph2, device, this, solutionGraph, base.FactLocator);
				}
			}
			base.FactLocator.Insert(new RulePassedFact<ChangeSlotCountByImAutoRule>(), this);
		}

		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}
			return IterateDevices((Device d) => "ET200_S" == d.DeviceTypeId);
		}
	}
}
namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto
{
	public class DeleteNamelessSlotsAutoRule : BaseDeviceAutoRule
	{
		public DeleteNamelessSlotsAutoRule()
		{
			base.RuleType = "Auto";
		}

		/// <summary>
		/// Queues every device found without looking at its rack; the choice of which slots to
		/// delete happens in Then.
		/// </summary>
		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			Device device = GetDevice(deviceGraph);
			if (null == device)
			{
				return;
			}
			base.WhenResults.Add(new RuleConstraint(new object[2] { deviceGraph, device }, this));
		}

		public override void Then()
		{
			base.Then();
			ISolutionGraph solutionGraph = base.FactLocator.ResolveGlobal<ISolutionGraph>();
			foreach (object[] whenResultObject in GetWhenResultObjects<object[]>())
			{
				if (whenResultObject.Length != 2)
				{
					continue;
				}
				ISolutionGraph? solutionGraph2 = whenResultObject[0] as ISolutionGraph;
				Device? device = whenResultObject[1] as Device;
				if (solutionGraph2 == null || null == device)
				{
					continue;
				}
				bool replaceSubGraph = false;
				// Only the first rack returned as an unplugged article of the device is cleaned; a
				// device without one is skipped.
				Rack rack = device.GetArticlesUnplugged<Rack>(solutionGraph2).FirstOrDefault();
				if (null == rack)
				{
					continue;
				}
				// The nameless slots are copied to a list first because slots are removed from the
				// rack inside the loop.
				foreach (Slot slot in rack.GetSlots(solutionGraph2, false).Where((Slot slot) => string.IsNullOrEmpty(slot.Name)).ToList())
				{
					Module pluggedModule = slot.PluggedModule(solutionGraph2);
					// An empty nameless slot is dropped outright.
					if (null == pluggedModule)
					{
						rack.RemoveSlot(slot, solutionGraph);
						replaceSubGraph = true;
						continue;
					}
					// A nameless slot holding a brake control, distance module, motor starter or
					// DP master interface is kept; the two new-slot rules below plug distance
					// modules and DP master interfaces into nameless slots. Any other module is
					// removed from the global graph together with its slot.
					if (!ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb, "BrakeControl") && !ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb, "DistanceModule") && !ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb, "MotorStarter") && !ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb, "DpMasterInterface"))
					{
						solutionGraph.Remove(pluggedModule);
						rack.RemoveSlot(slot, solutionGraph);
						replaceSubGraph = true;
					}
				}
				// The device subgraph is replaced only when at least one slot was removed.
				if (replaceSubGraph)
				{
					RuleHelper.ReplaceDeviceSubGraph(solutionGraph2, device, this, solutionGraph, base.FactLocator);
				}
			}
			base.FactLocator.Insert(new RulePassedFact<DeleteNamelessSlotsAutoRule>(), this);
		}

		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}
			// At least one IRackExistsFact must be present before devices are examined.
			if (!base.FactLocator.Resolve<IRackExistsFact>(this).Any())
			{
				return false;
			}
			return IterateDevices((Device d) => "ET200_S" == d.DeviceTypeId);
		}
	}
}
namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto
{
	public class DistanceModuleNewSlotAutoRule : BaseDeviceAutoRule
	{
		public DistanceModuleNewSlotAutoRule()
		{
			base.RuleType = "Auto";
		}

		/// <summary>
		/// Creates a slot without a name and inserts it into psSlot's rack at psSlot's position.
		/// </summary>
		private Slot CreateSlot(Slot psSlot, ISolutionGraph solutionGraph)
		{
			Rack rack = psSlot.GetRack(solutionGraph);
			Slot slot = new Slot();
			rack.InsertSlot(slot, psSlot.SlotPositionInRack, solutionGraph);
			return slot;
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			Device device = GetDevice(deviceGraph);
			if (null == device)
			{
				return;
			}
			base.WhenResults.Add(new RuleConstraint(new object[2] { deviceGraph, device }, this));
		}

		public override void Then()
		{
			base.Then();
			ISolutionGraph solutionGraph = base.FactLocator.ResolveGlobal<ISolutionGraph>();
			foreach (object[] whenResultObject in GetWhenResultObjects<object[]>())
			{
				if (whenResultObject.Length != 2)
				{
					continue;
				}
				ISolutionGraph? solutionGraph2 = whenResultObject[0] as ISolutionGraph;
				Device? device = whenResultObject[1] as Device;
				if (solutionGraph2 == null || null == device)
				{
					continue;
				}
				bool replaceSubGraph = false;
				// Each distance module plugged into a named slot is replugged into a new nameless
				// slot inserted at that position.
				List<Module> distanceModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "DistanceModule", solutionGraph2, base.ProductService).ToList();
				foreach (Module distanceModule in distanceModules)
				{
					Slot distanceModulePluggedSlot = distanceModule.GetSlotIncoming(solutionGraph2);
					// Modules already sitting in a nameless slot are skipped, so a repeated run
					// adds no further slots for them.
					if (!string.IsNullOrEmpty(distanceModulePluggedSlot.Name))
					{
						Slot slot = CreateSlot(distanceModulePluggedSlot, solutionGraph);
						slot.RePlug(distanceModule, solutionGraph);
						replaceSubGraph = true;
					}
				}
				if (replaceSubGraph)
				{
					RuleHelper.ReplaceDeviceSubGraph(solutionGraph2, device, this, solutionGraph, base.FactLocator);
				}
			}
			base.FactLocator.Insert(new RulePassedFact<DistanceModuleNewSlotAutoRule>(), this);
		}

		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}
			if (!base.FactLocator.Resolve<IRackExistsFact>(this).Any())
			{
				return false;
			}
			return IterateDevices((Device d) => "ET200_S" == d.DeviceTypeId);
		}
	}
}
namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto
{
	public class DpMasterInterfaceNewSlotAutoRule : BaseDeviceAutoRule
	{
		public DpMasterInterfaceNewSlotAutoRule()
		{
			base.RuleType = "Auto";
		}

		/// <summary>
		/// Creates a nameless slot and inserts it into psSlot's rack at psSlot's position.
		/// </summary>
		private Slot CreateSlot(Slot psSlot, ISolutionGraph solutionGraph)
		{
			Rack rack = psSlot.GetRack(solutionGraph);
			Slot slot = new Slot();
			rack.InsertSlot(slot, psSlot.SlotPositionInRack, solutionGraph);
			return slot;
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			Device device = GetDevice(deviceGraph);
			if (null == device)
			{
				return;
			}
			base.WhenResults.Add(new RuleConstraint(new object[2] { deviceGraph, device }, this));
		}

		public override void Then()
		{
			base.Then();
			ISolutionGraph solutionGraph = base.FactLocator.ResolveGlobal<ISolutionGraph>();
			foreach (object[] whenResultObject in GetWhenResultObjects<object[]>())
			{
				if (whenResultObject.Length != 2)
				{
					continue;
				}
				ISolutionGraph? solutionGraph2 = whenResultObject[0] as ISolutionGraph;
				Device? device = whenResultObject[1] as Device;
				if (solutionGraph2 == null || null == device)
				{
					continue;
				}
				bool replaceSubGraph = false;
				// DP master interfaces in named slots get the same treatment as distance modules:
				// each one is replugged into a nameless slot inserted at its current position.
				List<Module> dpMasterInterfaces = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "DpMasterInterface", solutionGraph2, base.ProductService).ToList();
				foreach (Module dpMasterInterface in dpMasterInterfaces)
				{
					Slot distanceModulePluggedSlot = dpMasterInterface.GetSlotIncoming(solutionGraph2);
					if (!string.IsNullOrEmpty(distanceModulePluggedSlot.Name))
					{
						Slot slot = CreateSlot(distanceModulePluggedSlot, solutionGraph);
						slot.RePlug(dpMasterInterface, solutionGraph);
						replaceSubGraph = true;
					}
				}
				if (replaceSubGraph)
				{
					RuleHelper.ReplaceDeviceSubGraph(solutionGraph2, device, this, solutionGraph, base.FactLocator);
				}
			}
			base.FactLocator.Insert(new RulePassedFact<DpMasterInterfaceNewSlotAutoRule>(), this);
		}

		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}
			if (!base.FactLocator.Resolve<IRackExistsFact>(this).Any())
			{
				return false;
			}
			return IterateDevices((Device d) => "ET200_S" == d.DeviceTypeId);
		}
	}
}
namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto
{
	public class FindLoadGroupsAutoRule : BaseDeviceAutoRule
	{
		/// <summary>
		/// Unlike the other rules, the constraint holds the Device itself, which Then reads back
		/// through GetWhenResultObjects&lt;Device&gt;.
		/// </summary>
		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			if (deviceGraph == null)
			{
				return;
			}
			Device device = GetDevice(deviceGraph);
			if (null != device)
			{
				base.WhenResults.Add(new RuleConstraint(device, this));
			}
		}

		public override void Then()
		{
			base.Then();
			ISolutionGraph solutionGraph = base.FactLocator.ResolveGlobal<ISolutionGraph>();
			foreach (Device whenResultObject in GetWhenResultObjects<Device>())
			{
				// Five groupings are computed per device from the global graph: general, 400V,
				// motor starter, solution-local and additional terminals. They are bundled into
				// one LoadGroupsEt200SFact, whose constructor takes the motor starter list before
				// the 400V list.
				IEnumerable<LoadGroupModule> loadGroups = CalculationServiceEt200S.GetLoadGroups(whenResultObject, solutionGraph, base.ProductService);
				IEnumerable<LoadGroupModule> loadGroups400V = CalculationServiceEt200S.GetLoadGroups400V(whenResultObject, solutionGraph, base.ProductService);
				IEnumerable<LoadGroupModule> loadGroupsMotorStarter = LoadGroupHelper.GetLoadGroupsMotorStarter(whenResultObject, solutionGraph, base.ProductService);
				IEnumerable<LoadGroupModule> loadGroupsSolutionLocal = LoadGroupHelper.GetLoadGroupsSolutionLocal(whenResultObject, solutionGraph, base.ProductService);
				IEnumerable<LoadGroupModule> additionalTerminals = LoadGroupHelper.GetAdditionalTerminal(whenResultObject, solutionGraph, base.ProductService);
				LoadGroupsEt200SFact fact = new LoadGroupsEt200SFact(whenResultObject, loadGroups, loadGroupsMotorStarter, loadGroups400V, loadGroupsSolutionLocal, additionalTerminals);
				base.FactLocator.Insert(fact, this);
			}
			base.FactLocator.Insert(new RulePassedFact<FindLoadGroupsAutoRule>(), this);
		}

		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}
			return IterateDevices((Device d) => "ET200_S" == d.DeviceTypeId);
		}
	}
}
