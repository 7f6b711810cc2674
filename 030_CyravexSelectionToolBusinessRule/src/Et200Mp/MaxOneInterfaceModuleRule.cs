/*
 * Reports an error when more than one module plugged in an ET200_MP device's racks belongs to the
 * Interfacemodule group. A hit retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class MaxOneInterfaceModuleRule : BaseDeviceRuleEt200Mp
{
	public MaxOneInterfaceModuleRule()
	{
		RuleType = "Error";
	}

	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		Device device = GetDevice(deviceGraph);
		// One interface module passes, and so do zero; the zero case is left to
		// NoInterfaceModuleRule.
		if ((from module in device.GetArticlesPluggedInRacks<Module>(deviceGraph)
			where ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule")
			select module).Count() > 1)
		{
			ConstraintViolations.Add(new RuleConstraintViolation
			{
				Object = device,
				Rule = this
			});
			FactLocator.Retract(device);
			FactLocator.Retract(deviceGraph);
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
}
