/*
 * Warns when no module in an ET200_MP device's racks belongs to the Interfacemodule group. The
 * device is not retracted, so it stays a fact.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class NoInterfaceModuleRule : BaseDeviceRuleEt200Mp
{
	public NoInterfaceModuleRule()
	{
		RuleType = "Warning";
	}

	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		Device device = GetDevice(deviceGraph);
		if (null == device)
		{
			return;
		}
		var list = device.GetPluggedModulesInRacksByArticleGroup("Interfacemodule", deviceGraph, ProductService).ToList();
		if (!list.Any())
		{
			// The list is always empty in this branch, so InvolvedObjects is always an empty
			// array.
			ConstraintViolations.Add(new RuleConstraintViolation
			{
				Object = device,
				Rule = this,
				InvolvedObjects = list.OfType<object>().ToArray()
			});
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
