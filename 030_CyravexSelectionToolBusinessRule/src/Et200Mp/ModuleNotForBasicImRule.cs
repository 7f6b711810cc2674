/*
 * Reports an error for an ET200_MP device whose racks hold a basic interface module together with
 * at least one module that Helper marks as not supported by a basic interface module. A hit passes
 * the device name to the message and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Mp;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class ModuleNotForBasicImRule : BaseDeviceRuleEt200Mp
{
	public ModuleNotForBasicImRule()
	{
		RuleType = "Error";
	}

	private bool CheckInterfaceModule(IEnumerable<Module> modules)
	{
		return modules.Any(mod => Helper.IsBasicInterfaceModule(ProductService, mod.Mlfb));
	}

	private bool CheckUnSupportedModules(IEnumerable<Module> modules)
	{
		return modules.Any(mod => Helper.IsArticleNotSupportedByBasicIm(ProductService, mod));
	}

	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		Device device = GetDevice(deviceGraph);
		if (null == device)
		{
			return;
		}
		// ToList runs the rack query only once, because both checks below enumerate the same
		// modules.
		System.Collections.Generic.List<Module> modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
		if (!CheckInterfaceModule(modules))
		{
			return;
		}
		if (!CheckUnSupportedModules(modules))
		{
			return;
		}
		ConstraintViolations.Add(new RuleConstraintViolation
		{
			Object = device,
			Rule = this,
			InvolvedObjects = new object[1] { device.Name }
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
