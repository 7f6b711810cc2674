/*
 * Warns about each module in an ET200_MP device's racks that IntegrationToEngineeringSystemHelper
 * reports cannot be integrated into the chosen engineering system, judged against the first
 * interface module found. If there is no interface module, or the property is empty or "NoChoice",
 * the check is skipped. One violation is added per failing module, and nothing is retracted.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class NoIntegrationForSelectEngineeringSystemRule : BaseDeviceRuleEt200Mp
{
	public NoIntegrationForSelectEngineeringSystemRule()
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
		Module interfaceModule = device.GetPluggedModulesInRacksByArticleGroup("Interfacemodule", deviceGraph, ProductService).FirstOrDefault<Module>();
		if (null == interfaceModule)
		{
			return;
		}
		// The property is cast with as, so a value that is not a string counts like an empty one
		// and skips the check.
		string engineeringSystem = device.GetProperty("IntegrationToEngineeringSystem") as string;
		if (string.IsNullOrEmpty(engineeringSystem) || engineeringSystem == "NoChoice")
		{
			return;
		}
		foreach (Module pluggedModule in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
		{
			if (!IntegrationToEngineeringSystemHelper.IsIntegrationPossible(pluggedModule.Mlfb, engineeringSystem, interfaceModule.Mlfb, ProductService))
			{
				ConstraintViolations.Add(new RuleConstraintViolation
				{
					Object = device,
					Rule = this,
					InvolvedObjects = new object[1] { pluggedModule }
				});
			}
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
