/*
 * Computes motion control credit figures for a CPU by multiplying counts of technology objects
 * configured on a device by per-object credit costs stored as article properties of the CPU order
 * number. Standard credits are built per technology from a fixed mapping of technology type to
 * credit property, counting axes from every motion control accessor provider plus the device's own
 * stored value. Extended credits add up cam discs, kinematics, motion interpreters and leading
 * axis proxies, each with its own cost. Maximum credits are read directly from the CPU's article
 * properties, so callers compare used against maximum themselves.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation;

internal class MotionControlCreditCalculator
{
	private readonly IProductService _productService;
	private readonly IMotionControlAccessorProvider _provider;
	/// <summary>
	/// Built from the same provider; supplies the object counts used for extended credits.
	/// </summary>
	private readonly MotionControlService _helper;

	public MotionControlCreditCalculator(IMotionControlAccessorProvider provider, IProductService productService)
	{
		_provider = provider;
		_helper = new MotionControlService(_provider);
		_productService = productService;
	}

	public ValueWithUnit CreditsExtendedMax(string cpuMlfb)
	{
		return _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlExtMcRessourcesMax");
	}

	public ValueWithUnit CreditsExtendedUsed(Device device, string cpuMlfb)
	{
		ValueWithUnit totalUsedCredits = ValueWithUnit.Create(0, Unit.Number);

		ValueWithUnit cam1K = _helper.GetCamDisc1KNumber(device);
		ValueWithUnit cam10K = _helper.GetCamDisc10KNumber(device);
		ValueWithUnit cam600 = _helper.GetCamDisc600Number(device);
		ValueWithUnit cam6K = _helper.GetCamDisc6KNumber(device);
		ValueWithUnit cam1KAxes = ValueWithUnit.Create(0, Unit.Number);
		ValueWithUnit cam10KAxes = ValueWithUnit.Create(0, Unit.Number);
		ValueWithUnit cam600Axes = ValueWithUnit.Create(0, Unit.Number);
		ValueWithUnit cam6KAxes = ValueWithUnit.Create(0, Unit.Number);

		// A null cam disc count is replaced by zero, so configurations without that cam type
		// contribute no credits.
		if (!cam1K.IsNull)
			cam1KAxes = cam1K;

		if (!cam10K.IsNull)
			cam10KAxes = cam10K;

		if (!cam600.IsNull)
			cam600Axes = cam600;

		if (!cam6K.IsNull)
			cam6KAxes = cam6K;

		var creditsCam1K = _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlExtMcRessourcesCam1K");
		var creditsCam10K = _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlExtMcRessourcesCam10K");
		var creditsCam600 = _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlExtMcRessourcesCam600Seg");
		var creditsCam6K = _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlExtMcRessourcesCam6KSeg");
		var creditsKinUdKin = _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlExtMcRessourcesKinUdKin");
		var totalConfigMotionInterpreters =
			ValueWithUnit.Create(_helper.ConfiguredMotionInterpreters(device), Unit.Number);
		var creditsInterpreter =
			_productService.GetArticlePropertyValue(cpuMlfb, "MotionControlExtMcRessourcesInterpreter");
		var totalConfigKinematics = _helper.TotalConfiguredKinematics(device);

		// Example: 2 cam 1K discs at 5 credits each, 1 kinematic at 20 and nothing else give 2*5 +
		// 1*20 = 30 credits.
		var totalCreditsRequired = totalUsedCredits + (
			cam1KAxes * creditsCam1K
			+ cam10KAxes * creditsCam10K
			+ cam600Axes * creditsCam600
			+ cam6KAxes * creditsCam6K
			+ totalConfigKinematics * creditsKinUdKin
			+ totalConfigMotionInterpreters * creditsInterpreter);

		// Leading axis proxies follow the same null-to-zero rule and are added last; for example,
		// 3 proxies at 2 credits each add 6 to the 30 above, for 36.
		var leadingAxes = _helper.GetLeadAxisProxyNumber(device);
		ValueWithUnit leadingAxisCount = ValueWithUnit.Create(0, Unit.Number);

		if (!leadingAxes.IsNull)
			leadingAxisCount = leadingAxes;

		var creditsLeadingAxisPerAxis =
			_productService.GetArticlePropertyValue(cpuMlfb, "MotionControlExtMcRessourcesLeadingAxisProxy");
		var creditsConfiguredLeadingAxes = leadingAxisCount * creditsLeadingAxisPerAxis;

		return totalCreditsRequired + creditsConfiguredLeadingAxes;
	}

	public ValueWithUnit CreditsStandardMax(string cpuMlfb)
	{
		return _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlMcRessourcesMax");
	}

	public IEnumerable<TechnologyConfiguration> CreditsStandardPerTechnology(Device device, string cpuMlfb)
	{
		// Lazily yields one entry per mapping entry, in the mapping's order, even when the count
		// is zero; each enumeration queries the providers and article properties again.
		foreach (var kv in MotionControlTechnologyTypes.TechnologyTypeToCreditTypeMappingsStandard)
		{
			ValueWithUnit technologyCount = GetAxisCount(device, kv.Key);
			ValueWithUnit creditsPerTechnologyUnit = GetCreditCost(cpuMlfb, kv.Value);

			yield return new TechnologyConfiguration(kv.Key, technologyCount, creditsPerTechnologyUnit);
		}
	}

	/// <summary>
	/// Same as the standard variant but driven by the extended mapping, so the two lists may cover
	/// different technology types.
	/// </summary>
	public IEnumerable<TechnologyConfiguration> CreditsExtendedPerTechnology(Device device, string cpuMlfb)
	{
		foreach (var kv in MotionControlTechnologyTypes.TechnologyTypeToCreditTypeMappingsExtended)
		{
			ValueWithUnit technologyCount = GetAxisCount(device, kv.Key);
			ValueWithUnit creditsPerTechnologyUnit = GetCreditCost(cpuMlfb, kv.Value);

			yield return new TechnologyConfiguration(kv.Key, technologyCount, creditsPerTechnologyUnit);
		}
	}

	/// <summary>
	/// Sums count times cost over every standard technology, e.g. 4 axes at 1 credit plus 2 at 3
	/// credits give 10. A technology whose cost property is missing costs int.MaxValue per unit, so
	/// any nonzero count of it pushes the total far above any maximum.
	/// </summary>
	public ValueWithUnit CreditsStandardUsed(Device device, string cpuMlfb)
	{
		return CreditsStandardPerTechnology(device, cpuMlfb).Select(item => item.Count * item.CreditCost)
			.Sum();
	}

	private ValueWithUnit GetAxisCount(Device device, string deviceProperty)
	{
		// Adds up the connected-axis counts that every provider reports for this property; with no
		// providers the sum is 0.
		int cnt = _provider.Providers.Select(p => p.GetConnectedAxesCount(device, deviceProperty))
			.DefaultIfEmpty()
			.Sum();

		// The device's own stored key value, or 0 when absent, is added to the provider count;
		// e.g. a stored 2 plus 3 connected axes gives 5.
		int rawDeviceDbValue = device.GetKeyValueAsInt(deviceProperty) ?? 0;

		return (rawDeviceDbValue + cnt).As(Unit.Number);
	}

	/// <summary>
	/// Returns the CPU's article property as the per-unit cost; when it is null, int.MaxValue is
	/// used so that any configured unit of that technology exceeds the CPU's credit maximum.
	/// </summary>
	private ValueWithUnit GetCreditCost(string cpuMlfb, string articleProperty)
	{
		var value = _productService.GetArticlePropertyValue(cpuMlfb, articleProperty);
		if (!value.IsNull)
			return value;

		HandleCpuMaxCreditNotSet(nameof(articleProperty), cpuMlfb);
		return ValueWithUnit.Create(int.MaxValue, Unit.Number);
	}

	/// <summary>
	/// Because of the Conditional attribute, calls to this method are compiled only in DEBUG
	/// builds.
	/// </summary>
	[Conditional("DEBUG")]
	private static void HandleCpuMaxCreditNotSet(string paramName, string mlfb)
	{
	}
}
