/*
 * Reports an error when a derived rule's not-allowed modules sit inside the slot span of a
 * periphery carrier module. Derived classes supply the candidates through GetNotAllowedModules.
 * OnDeviceSelected then builds one inclusive range per carrier found on the device's plugged
 * modules and reports every candidate that falls in any range.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

public abstract class BaseNotAllowedOnCarrierModulesRule : BaseDeviceRuleEt200SpHa
{
	#region ------------------------------------------------- Constructor -----

	protected BaseNotAllowedOnCarrierModulesRule()
	{
		RuleType = "Error";
	}

	#endregion ----------------------------------------- Constructor -----


	#region ----------------------------------------------------- Methods -----

	protected override void OnDeviceSelected(Device device)
	{
		// If there are no candidates, the method returns before the carrier ranges are built.
		List<Module> notAllowedModules = GetNotAllowedModules(device).ToList();

		if (!notAllowedModules.Any())
		{
			return;
		}

		List<Range> carrierModuleSlotRanges = device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
													.SelectMany(x => x.GetAccessories(SolutionGraph))
													.Where(IsPeripheryCarrierModule)
													.Select(GetCarrierModuleRange).
													ToList();

		object[] involvedObjects = notAllowedModules.Where(module => carrierModuleSlotRanges.Any(range => IsModuleInCarrierModuleRange(module, range)))
												   .Cast<object>()
												   .ToArray();

		if (!involvedObjects.Any())
		{
			return;
		}

		ConstraintViolations.Add
		(
			new RuleConstraintViolation
			{
				Object = device,
				Rule = this,
				InvolvedObjects = involvedObjects
			}
		);

		FactLocator.Retract(device);
	}

	/// <summary>
	/// Builds an inclusive range starting at the carrier's own slot. For example, a carrier at slot
	/// 3 with MaxModuleCount 4 covers slots 3 to 6.
	/// </summary>
	private Range GetCarrierModuleRange(Accessory carrierModule)
	{
		int slotPosition = carrierModule.GetSlotIncoming(SolutionGraph).SlotPositionInRack;

		return new Range(slotPosition, slotPosition + GetCarrierModuleMaxModuleCount(carrierModule.Mlfb) - 1);
	}

	private bool IsModuleInCarrierModuleRange(Module module, Range range)
	{
		int slotPosition = module.GetSlotIncoming(SolutionGraph).SlotPositionInRack;

		// Both ends are inclusive, matching GetCarrierModuleRange.
		return slotPosition >= range.Start.Value && slotPosition <= range.End.Value;
	}

	public override bool When()
	{
		return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
	}

	/// <summary>
	/// Supplies the candidate modules. Only those inside some carrier range end up in the
	/// violation.
	/// </summary>
	protected abstract IEnumerable<Module> GetNotAllowedModules(Device inDevice);

	#endregion -------------------------------------------------- Methods -----
}
