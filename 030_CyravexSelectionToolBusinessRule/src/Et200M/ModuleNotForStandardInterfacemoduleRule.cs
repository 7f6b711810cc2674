/*
 * Raises an error when an ET200_M device holds a module from the NotForStandardInterfacemodule
 * group together with an interface module from the ImStandard group. Only the first module of the
 * offending group goes into InvolvedObjects, and the device and graph are retracted.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
	public class ModuleNotForStandardInterfacemoduleRule : BaseDeviceRuleEt200M
	{
		public ModuleNotForStandardInterfacemoduleRule()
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

			var interfacemodulesNotForStandardInterfacemodules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Where(mod => this.ProductService.IsMemberOfArticleGroup(mod.Mlfb, "NotForStandardInterfacemodule")).ToList();

			if (interfacemodulesNotForStandardInterfacemodules.Any() == false)
			{
				return;
			}

			// A device with no plugged interface module passes.
			var interfacemodulesForStandardInterfacemodules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, this.ProductService).ToList();

			if (interfacemodulesForStandardInterfacemodules.Any() == false)
			{
				return;
			}

			// Only the first interface module returned by the helper is checked, so with two
			// interface modules the result depends on their order. If that first one is not in
			// ImStandard, the device passes.
			if (this.ProductService.IsMemberOfArticleGroup(interfacemodulesForStandardInterfacemodules.First().Mlfb, "ImStandard") == false)
			{
				return;
			}

			this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { interfacemodulesNotForStandardInterfacemodules.First() } });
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
