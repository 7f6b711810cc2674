/*
 * Raises an error when more than one module from the Interfacemodule article group is plugged in
 * the racks of an ET200_M device. A device set up with a redundant interface module is exempt.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
	public class MaxOneInterfaceModuleRule : BaseDeviceRuleEt200M
	{
		public MaxOneInterfaceModuleRule()
		{
			this.RuleType = RuleTypes.Error;
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = this.GetDevice(deviceGraph);

			// The property counts only as the exact string "True". Any other value, such as "true"
			// or a non-string, falls through to the count.
			if (device["RedundantInterfacemodule"] as string == bool.TrueString)
			{
				return;
			}

			var interfaceModuleCount = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
				.Count(module => this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"));

			if (interfaceModuleCount > 1)
			{
				this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
				this.FactLocator.Retract(device);
				this.FactLocator.Retract(deviceGraph);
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
