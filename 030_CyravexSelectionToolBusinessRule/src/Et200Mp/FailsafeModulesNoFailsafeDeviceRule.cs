/*
 * Reports an error for an ET200_MP device whose Failsafe property is falsy but whose racks hold at
 * least one module with the IsFailsafe article property.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class FailsafeModulesNoFailsafeDeviceRule : BaseDeviceRuleEt200Mp
{
	public FailsafeModulesNoFailsafeDeviceRule()
	{
		RuleType = "Error";
	}

	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		Device device = GetDevice(deviceGraph);
		if (null == device)
		{
			return;
		}
		if (!device["Failsafe"].IsFalsy())
		{
			return;
		}
		if (!device.GetPluggedModulesInRacksByArticleProperty("IsFailsafe", deviceGraph, ProductService).Any())
		{
			return;
		}
		ConstraintViolations.Add(new RuleConstraintViolation(device, this));
		// A hit retracts both the device and its graph from FactLocator, so they are no longer
		// available as facts to rules evaluated afterwards.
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
