using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

/// <summary>
/// Filter for failsafe motor starters base unit accessory types.
/// </summary>
/// <seealso cref="BaseUnitAccessoryTypeFilterBase" />
internal class FailsafeMotorstarterBaseUnitAccessoryTypeFilterBase(IProductService productService, IGroupService groupService) : BaseUnitAccessoryTypeFilterBase(productService, groupService)
{
	#region Constants

	private const string BaseUnitModus = "BaseUnitModus";
	#endregion

	#region Methods

	/// <summary>
	/// Filters for accessory type options and list values
	/// </summary>
	/// <param name="accessoryTypeGraph">The accessory type graph.</param>
	/// <param name="catalogMlfb">The catalog MLFB.</param>
	/// <param name="accessoryGroups">The accessory groups.</param>
	/// <param name="device">The device.</param>
	/// <param name="slot">The slot.</param>
	/// <param name="solutionGraph">The solution graph.</param>
	public override void FilterItems(
		IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
	{
		// The groups are materialized once so the base filter and the mode selection both work on
		// the same list and the source is enumerated only once.
		var accessoryGroupsList = accessoryGroups.ToList();
		base.FilterItems(accessoryTypeGraph, catalogMlfb, accessoryGroupsList, device, slot, solutionGraph);

		// The mode is selected only after the base filtering has run on the graph.
		SetBaseUnitModus(accessoryTypeGraph, accessoryGroupsList, HasInfeed(solutionGraph, slot));
	}

	private void SetBaseUnitModus(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroupsList, bool hasInfeed)
	{
		if (DidSpecificallySetBaseUnitToInfeed)
		{
			// If DidSpecificallySetBaseUnitToInfeed is true, the base unit was specifically set to Infeed, which is why we skip changing it here.
			return;
		}

		// A missing group, mode option or list value leaves the mode unchanged without error.
		var baseUnitGroup = accessoryGroupsList.FirstOrDefault(item => item.Name == BaseUnitAccessoryGroup);
		if (null == baseUnitGroup)
		{
			return;
		}

		var modeOption = accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).FirstOrDefault(item => item.Name == BaseUnitModus) as OptionList;
		if (null == modeOption)
		{
			return;
		}

		var nonInfeedValue = accessoryTypeGraph.GetOptionListValuesFromOption(modeOption).FirstOrDefault(item => item.Name == BaseUnitNonInfeed);
		if (null == nonInfeedValue)
		{
			return;
		}

		// Both values must exist before anything is selected.
		var infeedValue = accessoryTypeGraph.GetOptionListValuesFromOption(modeOption).FirstOrDefault(item => item.Name == BaseUnitInfeed);
		if (null == infeedValue)
		{
			return;
		}

		// When the solution already has infeed for this slot, the base unit gets the non-infeed
		// value; otherwise it gets the infeed value.
		AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, modeOption, hasInfeed ? nonInfeedValue : infeedValue);
	}

	/// <summary>
	/// Returns no other accessories, because they won't be added to the solution.
	/// </summary>
	/// <param name="catalogMlfb">The catalog MLFB.</param>
	/// <param name="accessoryMlfbs">The accessory MLFBs.</param>
	/// <param name="device">The device.</param>
	/// <param name="slot">The slot.</param>
	/// <param name="solutionGraph">The solution graph.</param>
	/// <returns></returns>
	public override IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph)
	{
		// Always empty, whatever MLFBs are passed in.
		return [];
	}
	#endregion
}
