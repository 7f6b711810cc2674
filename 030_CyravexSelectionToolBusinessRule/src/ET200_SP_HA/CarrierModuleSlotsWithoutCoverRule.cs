/*
 * Warns about slots inside a periphery carrier module's span that are empty or hold something
 * other than a periphery module or terminal block cover, and corrects this by plugging covers.
 * When waits until all auto rules are done. OnDeviceSelected then walks the device's first
 * unplugged rack lazily through Assert, CheckCarrierModules and CheckPluggedModulesOnCarrier. The
 * offending slots go into InvolvedObjects as one list, which Correct later unpacks.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

public class CarrierModuleSlotsWithoutCoverRule : BaseDeviceRuleEt200SpHa, IRuleConstraintViolationCorrection
{
	#region ------------------------------------------------- Constructor -----

	public CarrierModuleSlotsWithoutCoverRule()
	{
		RuleType = "Warning";
	}

	#endregion ----------------------------------------- Constructor -----


	#region ---------------------------------------------- Implementations -----

	/// <summary>
	/// Expects the shape built by OnDeviceSelected: the device as Object and the slot list as the
	/// first involved object. Any other shape returns false without changing anything.
	/// </summary>
	public bool Correct(RuleConstraintViolation violation)
	{
		if (violation.Object is not Device device)
		{
			return false;
		}

		if (violation.InvolvedObjects.FirstOrDefault() is not IEnumerable<Slot> emptyCarrierModuleSlots)
		{
			return false;
		}

		string coverModuleCoverMlfb = GetCoverModuleCoverMlfb();
		string terminalBlockMlfb = Et200SpHaHelper.GetTerminalBlockMlfb(withInfeed: false, redundant: false, ProductService);

		// Both MLFBs must resolve before anything is created, so nothing is plugged when either
		// article is unavailable.
		if (string.IsNullOrEmpty(coverModuleCoverMlfb) || string.IsNullOrEmpty(terminalBlockMlfb))
		{
			return false;
		}

		// Each listed slot gets a cover module, with a terminal block (no infeed, not redundant)
		// attached as its accessory.
		foreach (Slot slot in emptyCarrierModuleSlots)
		{
			Module module = SolutionGraph.CreateModule(slot, coverModuleCoverMlfb);
			SolutionGraph.CreateAccessory(module, terminalBlockMlfb);
		}

		return true;
	}

	#endregion ------------------------------------------- Implementations -----


	#region ----------------------------------------------------- Methods -----

	/// <summary>
	/// First() requires the device to have at least one unplugged rack. Interface modules and dummy
	/// modules are dropped before the carriers are looked up.
	/// </summary>
	private IEnumerable<Slot> Assert(Device device)
	{
		Rack peripheralRack = device.GetArticlesUnplugged<Rack>(SolutionGraph).First();

		List<Module> pluggedModules = peripheralRack.GetPluggedModules(SolutionGraph)
													.Where(pm => !IsInterfaceModule(pm) && !Et200SpHaHelper.IsDummyModule(ProductService, pm)).ToList();

		return CheckCarrierModules(peripheralRack, pluggedModules);
	}

	private IEnumerable<Slot> CheckCarrierModules(Rack rack, IEnumerable<Module> modules)
	{
		List<Slot> slots = rack.GetSlots(SolutionGraph).ToList();

		IEnumerable<Accessory> carrierModules = modules.Select(GetPeripheryCarrierModule)
													   .Where(m => m != null);

		foreach (Accessory carrierModule in carrierModules)
		{
			IEnumerable<Slot> slotInformation = CheckPluggedModulesOnCarrier(carrierModule, slots);

			foreach (Slot slot in slotInformation)
			{
				yield return slot;
			}
		}
	}

	/// <summary>
	/// Checks the positions after the carrier's own slot up to the end of its span, capped at the
	/// rack's last slot. For example, a carrier at slot 2 with MaxModuleCount 4 in a rack ending at
	/// 10 checks slots 3, 4 and 5. Positions with no slot are skipped, and a carrier with no slot
	/// in the graph yields nothing.
	/// </summary>
	private IEnumerable<Slot> CheckPluggedModulesOnCarrier(Accessory carrierModule, IList<Slot> slots)
	{
		Slot slotCarrierModule = SolutionGraph.GetSlot(carrierModule);

		if (null == slotCarrierModule)
		{
			yield break;
		}

		int maxModuleCount = GetCarrierModuleMaxModuleCount(carrierModule.Mlfb);
		int maxSlotPosition = Math.Min(slotCarrierModule.SlotPositionInRack + maxModuleCount - 1, RightMostSlot(slots));

		for (int i = slotCarrierModule.SlotPositionInRack + 1; i <= maxSlotPosition; i++)
		{
			Slot? currentSlot = slots.FirstOrDefault(s => s.SlotPositionInRack == i);

			if (null != currentSlot)
			{
				Module? module = currentSlot.PluggedModule(SolutionGraph);

				// An empty position inside the span counts as a missing cover.
				if (null == module)
				{
					yield return currentSlot;
				}
				else
				{
					bool peripheryAllowed =
						IsPeriphery(module);
					bool terminalblockCoverAllowed =
						IsTerminalblockCover(module);

					// An occupied slot passes only with a periphery module or a terminal block
					// cover.
					if (!(peripheryAllowed || terminalblockCoverAllowed))
					{
						yield return currentSlot;
					}
				}
			}
		}
	}

	private static int RightMostSlot(IEnumerable<Slot> slots)
	{
		return slots.Max(s => s.SlotPositionInRack);
	}

	/// <summary>
	/// Takes the first ET200_SP_HA catalogue article that the helper classifies as a terminal
	/// module cover. If there is none the result is null, and Correct then returns false.
	/// </summary>
	private string GetCoverModuleCoverMlfb()
	{
		return ProductService.GetArticlesForDeviceType("ET200_SP_HA")
							 .FirstOrDefault(a => Et200SpHaHelper.IsTerminalModuleCover(ProductService, a));
	}

	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		Device device = GetDevice(deviceGraph);

		if (null == device)
		{
			return;
		}

		List<Slot> emptyCarrierModuleSlots =
			Assert(device)
				.Where(s => s != null)
				.ToList();

		if (!emptyCarrierModuleSlots.Any())
		{
			Conformities.Add(
							 new RuleConformity()
							 {
								 Object = device,
								 Rule = this
							 }
							);
		}
		else
		{
			// The whole slot list is wrapped as a single element, which is why Correct reads it
			// back with FirstOrDefault as IEnumerable<Slot>.
			ConstraintViolations.Add(
									 new RuleConstraintViolation
									 {
										 Object = device,
										 Rule = this,
										 InvolvedObjects = [emptyCarrierModuleSlots]
									 }
									);
		}
	}

	public override bool When()
	{
		if (!base.When())
		{
			return false;
		}

		if (!this.IsDone<Auto.AllAutoRulesCompletedRule>())
		{
			return false;
		}

		// Once the auto rules are done, the rule marks itself done and returns true whatever
		// IterateDevices found.
		IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);

		MarkAsDone<CarrierModuleSlotsWithoutCoverRule>();

		return true;
	}

	#endregion ------------------------------------------- Methods -----
}
