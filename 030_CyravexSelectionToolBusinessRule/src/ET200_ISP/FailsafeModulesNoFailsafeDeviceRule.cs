/*
 * Reports an error when an ET200_ISP device whose "Failsafe" value is falsy still has failsafe
 * modules plugged in its racks. Interface modules and power supplies are ignored. On a violation
 * it records the device and retracts the device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
	public class FailsafeModulesNoFailsafeDeviceRule : BaseDeviceRuleEt200Isp
	{
		public FailsafeModulesNoFailsafeDeviceRule()
		{
			RuleType = "Error";
		}

		protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
		{
			var device = GetDevice(deviceGraph);
			if (null == device)
				return;

			// The variable holds the result of IsFalsy, so the method returns early whenever
			// "Failsafe" is not falsy.
			var failsafe = device["Failsafe"].IsFalsy();
			if (false == failsafe)
				return;

			// Only modules with the "IsFalsy"-checked "IsFailsafe" article property count here,
			// outside the "Interfacemodule" and "PowerSupply" groups; if there are none, the
			// device passes.
			if (!SolutionProductHelper.GetPluggedModulesInRacksByArticleProperty(device, "IsFailsafe", deviceGraph, ProductService)
				.Where(module =>
					false == ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule")
					&& false == ProductService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply"))
				.Any())
				return;

			ConstraintViolations.Add(new RuleConstraintViolation(device, this));
			FactLocator.Retract(device);
			FactLocator.Retract(deviceGraph);
		}

		public override bool When()
		{
			if (!base.When()) return false;

			return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
		}
	}
}
