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
public class InitSafetyPropertiesAutoRule : BaseDeviceRule
{
	private readonly IProductService _productService;

	public InitSafetyPropertiesAutoRule(IProductService productService)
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

		foreach (var graph in GetWhenResultObjects<ISolutionGraph>())
		{
			var device = GetDevice(graph);
			// Graphs that do not resolve to a device are skipped.
			if (null == device)
				continue;

			// Only the "Safety" property context is filled with product defaults.
			RuleHelper.SetDefaultDeviceProperties(_productService, device, "Safety");
		}
		
		// Marked done only after all defaults are written, unlike the motion control init rule.
		MarkAsDone<InitSafetyPropertiesAutoRule>();
	}

	/// <inheritdoc/>
	public override bool When()
	{
		if (!base.When())
			return false;

		var helper = new CpuAssistantHelper();

		// Only devices with active failsafe get safety defaults.
		return IterateDevices(device => helper.IsFailsafeActive(device));
	}
}
