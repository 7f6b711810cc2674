/*
 * Runs the power-module accessory selection with the configuration and page types named in its
 * base class. It persists the base-unit choice and returns the chosen article.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.SelectionEngine;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP;
class PowerModuleAccessorySelection : AccessorySelectionMaster<PowerModuleConfiguration, PowerModulePageReferer>
{
    public PowerModuleAccessorySelection(ITstServiceWrapper tstServiceWrapper, IArticle forArticle, Device device, Slot targetSlot, string accessoryType) : base(tstServiceWrapper, forArticle, device, targetSlot, accessoryType)
    {

    }

    protected override void ConfigureOptionsToPersist(PowerModuleConfiguration configuration)
    {
        // Only the base-unit choice is persisted between runs of this selection.
        Persist(configuration.ExPowerModuleBaseUnitSelection);
    }

    public override IEnumerable<Article> Result()
    {
        // Returns the selected article as a one-item sequence.
        return Configuration.SelectedArticle.Article.Yield();
    }

    public override AccessorySelectionContextAction ResolveActionForCachedSelection(AccessoriesSelectionItem cachedSelection)
    {
        // A cached selection with no catalog article numbers opens the configurator instead of
        // taking the base class's action.
        if(!cachedSelection.CatalogMlfbs.Any())
        {
            return AccessorySelectionContextAction.OpenConfigurator();
        }
        return base.ResolveActionForCachedSelection(cachedSelection);
    }
}
