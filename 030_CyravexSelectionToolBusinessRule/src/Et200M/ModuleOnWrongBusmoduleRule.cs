/*
 * Raises an error on an ET200_M device with an active backplane bus when an 80 mm wide module or a
 * separator module sits in a spot that IsPluggedOnRightHalfOf2X40MmBackplaneModule rejects.
 * Candidates come from the plugged modules, picked by their Width article property and by the
 * SeparatorModule group. The first rejected module is reported, the device and graph are
 * retracted, and the check ends.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs.Et200M;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
	public class ModuleOnWrongBusmoduleRule : BaseDeviceRuleEt200M
	{
		public ModuleOnWrongBusmoduleRule()
		{
			this.RuleType = RuleTypes.Error;
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = this.GetDevice(deviceGraph);

			// Only the exact string "True" turns the check on.
			if (device["ActiveBackplaneBus"] as string != bool.TrueString)
			{
				return;
			}

			var modulesWithOnly80mmWidth = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Where(module => this.ProductService.GetArticlePropertyValue(module.Mlfb, "Width") == 80.As(Unit.MilliMeter)).ToList();

			var separatorModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "SeparatorModule", deviceGraph, this.ProductService).ToList();

			// Union drops a module that appears in both lists, so that module is checked only
			// once.
			var et200mModules = modulesWithOnly80mmWidth.Union(separatorModules).ToList();

			if (et200mModules.Any() == false)
			{
				return;
			}

			foreach (var module in et200mModules)
			{
				if (this.IsPluggedOnRightHalfOf2X40MmBackplaneModule(deviceGraph, module))
				{
					this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { module } });
					this.FactLocator.Retract(device);
					this.FactLocator.Retract(deviceGraph);
					return;
				}
			}
		}

		/// <summary>
		/// Returns true when the module's own slot carries a bus module listed in
		/// GetBusUnitsForTwo40MmModules. Failing that, it returns true when the predecessor slot's
		/// bus module is in that list and has exactly one incoming slot. A missing slot,
		/// predecessor slot or predecessor bus module gives false.
		/// </summary>
		private bool IsPluggedOnRightHalfOf2X40MmBackplaneModule(ISolutionGraph deviceGraph, Module module)
		{
			var slot = module.GetSlotIncoming(deviceGraph);

			if (slot is null)
			{
				return false;
			}

			var busModuleInSlot = slot.GetArticlesAll(deviceGraph, false)
				.FirstOrDefault(a => this.ProductService.IsMemberOfArticleGroup(a.Mlfb, "BusModule"));

			if (busModuleInSlot is not null)
			{
				if (ActivBusModules.GetBusUnitsForTwo40MmModules.Contains(busModuleInSlot.Mlfb))
				{
					return true;
				}
			}

			var leftNeighbourSlot = slot.GetPredecessorSlot(deviceGraph, true);

			if (leftNeighbourSlot is null)
			{
				return false;
			}

			var leftNeighbourBusModule = leftNeighbourSlot.GetArticlesAll(deviceGraph, false)
						.FirstOrDefault(a => this.ProductService.IsMemberOfArticleGroup(a.Mlfb, "BusModule"));

			if (leftNeighbourBusModule is null)
			{
				return false;
			}

			if (ActivBusModules.GetBusUnitsForTwo40MmModules.Contains(leftNeighbourBusModule.Mlfb) == false)
			{
				return false;
			}

			return leftNeighbourBusModule.GetSlotsIncoming(deviceGraph).Count() == 1;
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
