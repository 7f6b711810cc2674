/*
 * Reports an error when an ET200_MP device has too many PowerSupply modules in its racks. Two or
 * fewer always pass, three pass only when slot "0" of the first rack from GetArticlesUnplugged
 * holds a module, and four or more always fail. A hit retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class MaxThreePowerSupplyModuleRule : BaseDeviceRuleEt200Mp
{
	public MaxThreePowerSupplyModuleRule()
	{
		RuleType = "Error";
	}

	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		Device device = GetDevice(deviceGraph);
		int powerSupplyCount = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Count((Module module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply"));
		if (powerSupplyCount <= 2)
		{
			return;
		}
		Slot slot = device.GetArticlesUnplugged<Rack>(deviceGraph).First().GetSlot(deviceGraph, (Slot slo) => slo.Name == "0");
		// For example, three supplies with a module in slot 0 pass, but three supplies with slot 0
		// empty are flagged.
		if ((null != slot.PluggedModule(deviceGraph)) && powerSupplyCount == 3)
		{
			return;
		}
		ConstraintViolations.Add(new RuleConstraintViolation
		{
			Object = device,
			Rule = this
		});
		FactLocator.Retract(device);
		FactLocator.Retract(deviceGraph);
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
