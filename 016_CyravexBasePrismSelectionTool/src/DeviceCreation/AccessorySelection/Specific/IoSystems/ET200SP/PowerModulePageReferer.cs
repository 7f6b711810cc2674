/*
 * Builds a single accessory page with base-unit title and info keys, the base-unit list and the
 * article picture.
 */
using System.Collections.Generic;


namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP;
class PowerModulePageReferer : AccessorySelectionPageReferrer<PowerModuleConfiguration>
{
    protected override IEnumerable<AccessorySelectionPage> CreateAccessoryPagesInternal(PowerModuleConfiguration configuration)
    {
        yield return Page("AccessorySelection.BaseUnit", "AccessorySelection.BaseUnit.Info", configuration, configuration.ExPowerModuleBaseUnitSelection, configuration.ArticlePresenter);
    }
}
