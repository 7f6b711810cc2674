/*
 * Warns when a motion control device asks for more SuperTrak shuttles than the first CPU plugged
 * into its racks allows. When queues every motion control device and always returns true. Then
 * reads the CPU's article data and records a violation that carries the CPU article number and its
 * shuttle limit.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Business.ValueObjects;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal;

/// <summary>
/// This rule throws a warning if the selected supertraks exceed the amount of shuttles available with the selected module.
/// </summary>
public class SuperTraksExceededRule : BaseRule
{
	private readonly CpuAssistantHelper _helper;

	public SuperTraksExceededRule()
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
			// A missing shuttle count reads as 0, which never exceeds the limit.
			var superTraks = device.GetKeyValueAsInt("SuperTrakShuttlesNumber").GetValueOrDefault();
			var supportedShuttles = ProductService.GetArticlePropertyValue(plc.Mlfb, "MotionControlFcsShuttlesMax").AsInt();

			// CPUs without SuperTrak support fall to SuperTraksNotAvailableRule instead, so the
			// two warnings never both fire for one device.
			if (superTraks > supportedShuttles && isSuperTrack)
			{
				ConstraintViolations.Add(
					new()
					{
						Object = device,
						Rule = this,
						InvolvedObjects = new object[] { new TextId(plc.Mlfb), supportedShuttles }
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
