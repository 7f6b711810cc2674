using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.Auto;

/// <summary>
/// This rule is an auto rule which reads all properties from the product data and fills them into the corresponding properties, using the default value of the properties.
/// </summary>
public class InitMotionControlPropertiesAutoRule : BaseDeviceRule
{
	private readonly IProductService _productService;

	public InitMotionControlPropertiesAutoRule(IProductService productService)
	{
		_productService = productService;
		RuleType = "Auto";
	}

	/// <inheritdoc/>
	protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
	{
		WhenResults.Add(
			new RuleConstraint
			{
				Object = deviceGraph,
				Rule = this
			});
	}

	/// <inheritdoc/>
	public override void Then()
	{
		base.Then();
		// The rule is marked done before the loop, so the rules waiting on it can proceed even if
		// no device is found.
		MarkAsDone<InitMotionControlPropertiesAutoRule>();

		foreach (var graph in GetWhenResultObjects<ISolutionGraph>())
		{
			var device = GetDevice(graph);
			// Graphs that do not resolve to a device are skipped without error.
			if (null == device)
				continue;

			// Only the "MotionControl" property context is filled with product defaults.
			RuleHelper.SetDefaultDeviceProperties(_productService, device, "MotionControl");
		}
	}

	/// <inheritdoc/>
	public override bool When()
	{
		if (!base.When())
			return false;

		var helper = new CpuAssistantHelper();

		// Only devices with active motion control get their defaults filled.
		return IterateDevices(device => helper.IsMotionControlActive(device));
	}
}
