/*
 * Checks that each module plugged in an ET200_MP device's racks sits in a slot its article groups
 * allow. It runs only after RenameSlotsByImAutoRule has inserted its passed fact. The first
 * misplaced module records an error naming its slot, retracts the device and graph, and stops the
 * scan. If every module fits, a RulePassedFact for this rule is inserted for rules that wait on
 * it.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class ModuleInWrongSlotRule : BaseDeviceRule
{
	private const string PowerModuleSlotName = "100";

	private const string PowerSupplySlotName = "0";

	private const string ProfinetInterfaceModuleSlotName = "1";

	private const string ProfibusInterfaceModuleSlotName = "2";

	public ModuleInWrongSlotRule()
	{
		RuleType = "Error";
	}

	/// <summary>
	/// Returns true when the slot name fits the module's groups; wrongSlot always receives the
	/// module's incoming slot, whether it is wrong or not. The group tests run in order, so a
	/// module in both PowerSupply and Interfacemodule is judged as a power supply.
	/// </summary>
	private bool HasModuleRightSlotPosition(Module module, out Slot wrongSlot, ISolutionGraph deviceGraph)
	{
		if (null == module)
		{
			throw new RuleException(this, "module is null.");
		}
		if (deviceGraph == null)
		{
			throw new RuleException(this, "solution graph is null.");
		}
		System.Collections.Generic.List<string> namesOfArticleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
		wrongSlot = module.GetSlotIncoming(deviceGraph);
		if (namesOfArticleGroups.Contains("PowerSupply"))
		{
			return wrongSlot.Name != "100" && wrongSlot.Name != "1";
		}
		if (namesOfArticleGroups.Contains("Interfacemodule"))
		{
			// An interface module that is neither Profibus nor Profinet falls through to the
			// Powermodule test and the default below.
			if (namesOfArticleGroups.Contains("Profibus"))
			{
				return wrongSlot.Name == "2";
			}
			if (namesOfArticleGroups.Contains("Profinet"))
			{
				return wrongSlot.Name == "1";
			}
		}
		if (namesOfArticleGroups.Contains("Powermodule"))
		{
			return wrongSlot.Name == "100";
		}
		// For every other module the default is any slot except "100", "1" and "0".
		return wrongSlot.Name != "100" && wrongSlot.Name != "1" && wrongSlot.Name != "0";
	}

	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		Device device = GetDevice(deviceGraph);
		if (null == device)
		{
			return;
		}
		foreach (Module item in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
		{
			if (!HasModuleRightSlotPosition(item, out var wrongSlot, deviceGraph))
			{
				ConstraintViolations.Add(new RuleConstraintViolation
				{
					Object = device,
					Rule = this,
					InvolvedObjects = new object[1] { wrongSlot.Name }
				});
				FactLocator.Retract(device);
				FactLocator.Retract(deviceGraph);
				return;
			}
		}
		FactLocator.Insert(new RulePassedFact<ModuleInWrongSlotRule>(), this);
	}

	public override bool When()
	{
		if (!base.When())
		{
			return false;
		}
		if (FactLocator.Resolve<IRulePassedFact<RenameSlotsByImAutoRule>>(this).FirstOrDefault() == null)
		{
			return false;
		}
		return IterateDevices((Device d) => "ET200_MP" == d.DeviceTypeId);
	}
}
