/*
 * Builds the one page of the interface module dialog and takes its title and description text ids
 * from the configuration.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems
{
    internal class InterfaceModulePageReferer : AccessorySelectionPageReferrer<InterfaceModuleConfiguration>
    {
        protected override IEnumerable<AccessorySelectionPage> CreateAccessoryPagesInternal(InterfaceModuleConfiguration configuration)
        {
            // The options reach Page in this order: carrier structure, the carrier module radios
            // with their redundant and single dropdowns in normal and compact form, the bus
            // adapters, the article presenter, and then the tooling and strain relief options.
            yield return Page(configuration.PageNameTextId, configuration.PageDescriptionTextId, configuration,
                              configuration.CarrierStructureHeader, configuration.CarrierModuleRadioButtonSelection,
                              configuration.CarrierModuleHeader,
                              configuration.CarrierModuleDescription,
                              configuration.CarrierModuleCompactRadioButtonSelection,
                              configuration.RedundantCarrierModuleDropDownSelection,
                              configuration.SingleCarrierModuleDropDownSelection,
                              configuration.RedundantCarrierModuleCompactDropDownSelection,
                              configuration.SingleCarrierModuleCompactDropDownSelection,
                              configuration.BusAdapterHeader,
                              configuration.BusAdapterDescription,
                              configuration.BusAdapterRadioButtonSelection,
                              configuration.BusAdapterDropDownSelection,
                              configuration.SecondBusAdapterDropDownSelection,
                              configuration.ArticlePresenter,
                              configuration.AdditionalToolingRadioButtonSelection,
                              configuration.StrippingToolsDropdownSelection,
                              configuration.TerminationKitsDropdownSelection,
                              configuration.StrainReliefRadioButtonSelection,
                              configuration.StrainReliefDropdownSelection);
        }
    }
}
