/*
 * Rounds a device's motion cycle setting to the nearest multiple of the step size from the motion
 * control property data. When a device is selected, its MotionTakt value is parsed, and an update
 * is queued only if rounding changes the value. Then writes each queued value back, rebuilds the
 * device's sub-graph and marks the rule done.
 */
using System;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.ValueObjects;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.Auto;

/// <summary>
/// This rule is an auto rule which rounds the motion cycle to the next valid discrete motion cycle
/// </summary>
public class RoundMotionCycleAutoRule : BaseDeviceRule
{
	private readonly CpuAssistantHelper _helper;
	private readonly IProductService _productService;

	public RoundMotionCycleAutoRule(IProductService productService)
	{
		_productService = productService;
		_helper = new();
		RuleType = "Auto";
	}

	/// <inheritdoc/>
	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		var device = GetDevice(deviceGraph);
		var property = device?.GetProperty("MotionTakt");
		if (property == null)
			return;

		// NumberStyles.Any with the invariant culture accepts thousands separators, so "1,500"
		// parses as 1500. A value that cannot be parsed leaves the device unchanged.
		if (!double.TryParse(property.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var motionTakt))
			return;

		var motionControlProperties = GetMotionControlProperties(device.ProductType);
		var motionTaktProperty = GetMotionControlProperty<PropertyGridNumericUpDownItem>(motionControlProperties, "MotionTakt");
		if (null == motionTaktProperty)
			return;
		
		// A missing step size counts as 1. For example, a cycle of 2.7 with step 0.5 gives 5.4,
		// which rounds to 5, so the result is 2.5. Math.Round rounds halves to even, so 2.25 gives
		// 4.5, which rounds to 4, so the result is 2.0.
		var stepSize = motionTaktProperty.StepSize.GetValueOrDefault(1);
		var roundValue = (Math.Round(motionTakt / stepSize, 0)) * stepSize;
		// A difference below double.Epsilon means the value already lies on the step grid, so
		// nothing is queued.
		if (Math.Abs(roundValue - motionTakt) < double.Epsilon)
			return;

		var roundedProperty = roundValue.ToString(CultureInfo.InvariantCulture);

		var updateProperty = new UpdateMotionControlProperty("MotionTakt", roundedProperty, device, deviceGraph);
		WhenResults.Add(new RuleConstraint(updateProperty, this));
	}

	/// <inheritdoc/>
	public override void Then()
	{
		base.Then();

		foreach (var item in GetWhenResultObjects<UpdateMotionControlProperty>())
		{
			var device = item.Device;
			device.SetProperty(item.Key, item.Value);
			// Rebuilds the device sub-graph so the solution graph carries the changed property.
			RuleHelper.ReplaceDeviceSubGraph(item.DeviceGraph, device, this, SolutionGraph, FactLocator);
		}

		MarkAsDone<RoundMotionCycleAutoRule>();
	}

	private T GetMotionControlProperty<T>(
		System.Collections.Generic.IEnumerable<PropertyGridItem> motionControlProperties, string settingName) where T : PropertyGridItem
	{
		return motionControlProperties.FirstOrDefault(property => property.SettingName == settingName) as T;
	}

	private System.Collections.Generic.IEnumerable<PropertyGridItem> GetMotionControlProperties(string productType)
	{
		var deviceFamily = ProductService.GetDeviceFamily(productType);
		var deviceType = new Cyravex.Business.SelectionTool.Model.DeviceType(productType, deviceFamily);
		return ProductService.GetXmlProperties(deviceFamily, deviceType, "MotionControl");
	}

	/// <inheritdoc/>
	public override bool When()
	{
		if (!base.When())
			return false;

		// Stays inactive until InitMotionControlPropertiesAutoRule has been marked done.
		if (!IsDone<InitMotionControlPropertiesAutoRule>())
			return false;

		return IterateDevices(device => _helper.SupportMotionControl(device));
	}
}
