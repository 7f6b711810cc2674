/*
 * Selects accessories for an interface module. It registers each configuration part to be
 * persisted under a fixed position number, and returns only the selected articles that have an
 * Mlfb. When a cached selection has no catalog Mlfbs, it opens the configurator; otherwise the
 * base class decides what to do.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionEngine.Core.Configuration.Options;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems;

internal class InterfaceModuleAccessorySelection : AccessorySelectionMaster<InterfaceModuleConfiguration, InterfaceModulePageReferer>
{
	public InterfaceModuleAccessorySelection(ITstServiceWrapper tstServiceWrapper, IArticle forArticle, Device device, Slot targetSlot, string accessoryType) : base(tstServiceWrapper, forArticle, device, targetSlot, accessoryType)
	{
	}

	protected override void ConfigureOptionsToPersist(InterfaceModuleConfiguration configuration)
	{
		// Positions start at 1 and follow the order of the calls below. For example, if
		// CarrierModuleHeader is null, CarrierModuleDescription is still persisted with index 4,
		// so reordering or inserting calls shifts every later index.
		var index = 1;
		persist(configuration.CarrierStructureHeader);
		persist(configuration.CarrierModuleRadioButtonSelection);
		persist(configuration.CarrierModuleHeader);
		persist(configuration.CarrierModuleDescription);
		persist(configuration.CarrierModuleCompactRadioButtonSelection);
		persist(configuration.RedundantCarrierModuleDropDownSelection);
		persist(configuration.SingleCarrierModuleDropDownSelection);
		persist(configuration.RedundantCarrierModuleCompactDropDownSelection);
		persist(configuration.SingleCarrierModuleCompactDropDownSelection);
		persist(configuration.BusAdapterHeader);
		persist(configuration.BusAdapterDescription);
		persist(configuration.BusAdapterRadioButtonSelection);
		persist(configuration.BusAdapterDropDownSelection);
		persist(configuration.SecondBusAdapterDropDownSelection);
		persist(configuration.AdditionalToolingRadioButtonSelection);
		persist(configuration.StrippingToolsDropdownSelection);
		persist(configuration.TerminationKitsDropdownSelection);
		persist(configuration.StrainReliefRadioButtonSelection);
		persist(configuration.StrainReliefDropdownSelection);

		void persist(IConfigurationPart? option)
		{
			if (option is not null) Persist(option, index);
			// The increment sits outside the null check, so a missing part still uses up its
			// position number.
			index++;
		}
	}

	public override IEnumerable<Article> Result()
	{
		// Articles whose Mlfb is null or empty are left out of the result.
		return Configuration.SelectedArticles().Where(a => !string.IsNullOrEmpty(a.Mlfb));
	}

	public override AccessorySelectionContextAction ResolveActionForCachedSelection(AccessoriesSelectionItem cachedSelection)
	{
		// With no catalog Mlfbs cached, the configurator opens directly instead of the base class
		// resolving the action.
		if (!cachedSelection.CatalogMlfbs.Any())
		{
			return AccessorySelectionContextAction.OpenConfigurator();
		}

		return base.ResolveActionForCachedSelection(cachedSelection);
	}
}
