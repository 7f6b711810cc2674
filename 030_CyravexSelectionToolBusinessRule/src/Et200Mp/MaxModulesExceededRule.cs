/*
 * Reports an error when an ET200_MP device with an interface module holds more modules than its
 * calculated maximum. Both counts come from CalculationService, and a maximum of zero ends the
 * check. A hit passes the maximum as an int for the message and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class MaxModulesExceededRule : BaseDeviceRuleEt200Mp
{
	public MaxModulesExceededRule()
	{
		RuleType = "Error";
	}

	private bool IsInterfaceModulePlugged(ISolutionGraph deviceGraph, Device device)
	{
		// Searches GetArticlesAllWithOrderOnly rather than the rack-plugged list that the other
		// checks here use; one matching article is enough.
		return device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule"));
	}

	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		Device device = GetDevice(deviceGraph);
		if (null == device)
		{
			return;
		}
		bool interfaceModulePlugged = IsInterfaceModulePlugged(deviceGraph, device);
		Cyravex.Shared.Units.ValueWithUnit currentModuleCount = CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Current", device, deviceGraph);
		Cyravex.Shared.Units.ValueWithUnit maxModuleCount = CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Max", device, deviceGraph);
		// A maximum equal to 0 in Unit.Number ends the check; otherwise any device holding at
		// least one module would be flagged.
		if (maxModuleCount == 0.As(Cyravex.Shared.Units.Unit.Number))
		{
			return;
		}
		if (interfaceModulePlugged && currentModuleCount > maxModuleCount)
		{
			ConstraintViolations.Add(new RuleConstraintViolation
			{
				Object = device,
				Rule = this,
				InvolvedObjects = new object[1] { maxModuleCount.AsInt() }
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
