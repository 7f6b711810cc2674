/*
 * Raises an error for an ET200_M device that is not marked failsafe but has failsafe modules
 * plugged in its racks. When passes only after the base check and then selects devices whose
 * DeviceTypeId is ET200_M. OnDeviceSelected records one violation and retracts both the device and
 * its graph through the fact locator.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
	public class FailsafeModulesNoFailsafeDeviceRule : BaseDeviceRuleEt200M
	{
		public FailsafeModulesNoFailsafeDeviceRule()
		{
			this.RuleType = RuleTypes.Error;
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = this.GetDevice(deviceGraph);

			if (device is null)
			{
				return;
			}

			if (!device["Failsafe"].IsFalsy())
			{
				return;
			}

			// Modules in the Interfacemodule article group are left out, so a device whose only
			// IsFailsafe modules are interface modules passes.
			if (SolutionProductHelper.GetPluggedModulesInRacksByArticleProperty(device, "IsFailsafe", deviceGraph, this.ProductService)
				.Where(module => !this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
				.Any() == false)
			{
				return;
			}

			this.ConstraintViolations.Add(new RuleConstraintViolation(device, this));
			this.FactLocator.Retract(device);
			this.FactLocator.Retract(deviceGraph);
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
