/*
 * Warns when the load current calculated for an ET200_MP device exceeds the MaxSumCurrent of the
 * first power module found in its racks. If the power module, a parsable calculated value or the
 * property is missing, the check ends silently. A hit records the limit and the module, and the
 * device is not retracted.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class LoadPowerExceededRule : BaseDeviceRuleEt200Mp
{
	public LoadPowerExceededRule()
	{
		RuleType = "Warning";
	}

	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		Device device = GetDevice(deviceGraph);
		Module powerModule = (from module in device.GetArticlesPluggedInRacks<Module>(deviceGraph)
			where ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule")
			select module).FirstOrDefault();
		if (null == powerModule)
		{
			return;
		}
		// The calculated value is parsed from its text with the invariant culture, so text that is
		// not a number skips the check.
		if (!double.TryParse(CalculationService.CalculateValueWithUnit("Limits.LoadPower.Current", device, deviceGraph).ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var loadPower))
		{
			return;
		}
		Cyravex.Shared.Units.ValueWithUnit articlePropertyValue = ProductService.GetArticlePropertyValue(powerModule.Mlfb, "MaxSumCurrent");
		if (articlePropertyValue.IsNull)
		{
			return;
		}
		// The comparison is strictly greater: a load of 1.2 against a limit of 1.0 warns, while
		// 1.0 against 1.0 does not.
		if (loadPower > articlePropertyValue.AsDouble())
		{
			ConstraintViolations.Add(new RuleConstraintViolation
			{
				Object = device,
				Rule = this,
				InvolvedObjects = new object[2] { articlePropertyValue, powerModule }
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
