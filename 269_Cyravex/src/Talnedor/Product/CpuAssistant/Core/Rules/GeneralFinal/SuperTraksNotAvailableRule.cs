/*
 * Warns when a motion control device requests SuperTrak shuttles but the first CPU plugged into
 * its racks lacks SuperTrak support. When queues every motion control device and always returns
 * true. Then checks each device and records a violation that names the CPU article number.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Business.ValueObjects;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal;

/// <summary>
/// This rule throws a warning if supertraks are selected although the selected module does not support them.
/// </summary>
public class SuperTraksNotAvailableRule : BaseRule
{
	private readonly CpuAssistantHelper _helper;

	public SuperTraksNotAvailableRule()
	{
		RuleType = "Warning";
		_helper = new();
	}
	/// <inheritdoc />
	public override void Then()
	{
		base.Then();

		foreach (var device in GetWhenResultObjects<Device>())
		{
			var plc = SolutionProductHelper
			          .GetPluggedModulesInRacksByArticleGroup(device, "Cpu", SolutionGraph, ProductService).FirstOrDefault();
			// Devices without a plugged CPU are skipped.
			if (plc == null)
				continue;

			var isSuperTrack = ProductService.GetArticlePropertyValue(plc.Mlfb, "MotionControlFcsSuperTrak").AsBool();
			// A missing shuttle count reads as 0, so only an explicit positive count can trigger
			// the warning.
			var superTraks = device.GetKeyValueAsInt("SuperTrakShuttlesNumber").GetValueOrDefault();

			if (superTraks > 0 && !isSuperTrack)
			{
				ConstraintViolations.Add(
					new()
					{
						Object = device,
						Rule = this,
						InvolvedObjects = new object[] { new TextId(plc.Mlfb) }
					});
			}
		}
	}

	/// <inheritdoc />
	public override bool When()
	{
		if (!base.When())
			return false;

		var devices = _helper.GetMotionControlDevices(SolutionGraph);
		
		foreach (var device in devices)
		{
			WhenResults.Add(new RuleConstraint(device, this));
		}

		return true;
	}
}
