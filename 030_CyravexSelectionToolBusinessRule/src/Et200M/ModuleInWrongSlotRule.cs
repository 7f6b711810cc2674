/*
 * Raises an error when a module in the racks of an ET200_M device sits in a slot that does not fit
 * its kind. HasModuleRightSlotPosition sorts each plugged module by its article groups into
 * interface module, power supply or other. It then checks the module's slot against
 * IsInterfaceSlot or against the PS slot name. The first mismatch records the module and its slot
 * name, retracts the device and graph, and ends the check.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
	public class ModuleInWrongSlotRule : BaseDeviceRuleEt200M
	{
		private const string PowerSupplySlotName = "PS";

		public ModuleInWrongSlotRule()
		{
			this.RuleType = RuleTypes.Error;
		}

		/// <summary>
		/// Interface slots depend on two device settings, each counted only as the exact string
		/// "True". With neither set, the interface slot is 1; with only a redundant power supply,
		/// it is 2; with only a redundant interface module, slots 1 and 2; with both, slots 2 and
		/// 3.
		/// </summary>
		private bool IsInterfaceSlot(Device device, Slot slot)
		{
			var redundantPowerSupply = device["RedundantPowerSupply"] as string == bool.TrueString;
			var redundantInterfaceModule = device["RedundantInterfacemodule"] as string == bool.TrueString;

			if (!redundantPowerSupply && (slot.SlotPositionInRack == 1))
			{
				return true;
			}

			if (redundantPowerSupply && (slot.SlotPositionInRack == 2))
			{
				return true;
			}
			if (!redundantPowerSupply & redundantInterfaceModule)
			{
				if (slot.SlotPositionInRack == 1 || slot.SlotPositionInRack == 2)
				{
					return true;
				}
			}
			if (redundantPowerSupply & redundantInterfaceModule)
			{
				if (slot.SlotPositionInRack == 2 || slot.SlotPositionInRack == 3)
				{
					return true;
				}
			}
			return false;
		}

		private bool IsPsValid(Slot slotName)
		{
			return slotName.Name == PowerSupplySlotName;
		}

		private bool HasModuleRightSlotPosition(Device device, Module module, out Slot wrongSlot, ISolutionGraph deviceGraph)
		{
			if (module is null)
			{
				throw new RuleException(this, "module is null.");
			}

			if (deviceGraph == null)
			{
				throw new RuleException(this, "solution graph is null.");
			}

			var moduleArticleGroups = this.ProductService.GetArticleGroupNames(module.Mlfb).ToList();
			// The out slot is set whether or not the position is valid, so the caller can always
			// report the slot name.
			wrongSlot = module.GetSlotIncoming(deviceGraph);

			if (moduleArticleGroups.Contains("Interfacemodule"))
			{
				return this.IsInterfaceSlot(device, wrongSlot);
			}

			if (moduleArticleGroups.Contains("PowerSupply"))
			{
				return this.IsPsValid(wrongSlot);
			}

			// A module that is neither an interface module nor a power supply must stay out of
			// both the PS slot and every interface slot.
			return wrongSlot.Name != PowerSupplySlotName && !this.IsInterfaceSlot(device, wrongSlot);
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = this.GetDevice(deviceGraph);
			if (device is null)
			{
				return;
			}

			foreach (var module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
			{
				if (!this.HasModuleRightSlotPosition(device, module, out Slot incomingSlot, deviceGraph))
				{
					this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { module, incomingSlot.Name } });
					this.FactLocator.Retract(device);
					this.FactLocator.Retract(deviceGraph);
					return;
				}
			}
		}

		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}

			return this.IterateDevices(d => "ET200_M" == d.DeviceTypeId);
		}
	}
}
