/*
 * Runs the accessory selection for a PotDis configuration. It registers four options under fixed
 * numbers and reports the selected article plus an optional color code label. When a cached
 * selection is implausible for the target slot, it reopens the configurator.
 */
using System.Collections.Generic;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection;
using Cyravex.Business.Model;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Base.ValueObjects.ModuleAccessories;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP;

internal class PotDisAccessorySelection : AccessorySelectionMaster<PotDisConfiguration, PotDisPageReferer>
{
    public PotDisAccessorySelection(ITstServiceWrapper tstServiceWrapper, IArticle forArticle, Device device, Slot targetSlot, string accessoryType)
        : base(tstServiceWrapper, forArticle, device, targetSlot, accessoryType)
    {
    }

    protected override void ConfigureOptionsToPersist(PotDisConfiguration configuration)
    {
        Persist(configuration.TypeSelection, 1);
        Persist(configuration.BaseUnitSelection, 2);
        Persist(configuration.ColorCodeLabelSelection, 3);
        Persist(configuration.AssemblyModeSelection, 4);
    }

    public override IEnumerable<Article> Result()
    {
        yield return Configuration.SelectedArticle.Article;

        // The label article is added only when a label value is chosen, so Result yields either
        // one or two articles.
        if (Configuration.ColorCodeLabelSelection.SelectedValue != null)
        {
            yield return new Article(Configuration.ColorCodeLabelSelection.SelectedMlfb);
        }
    }

    public override AccessorySelectionContextAction ResolveActionForCachedSelection(AccessoriesSelectionItem cachedSelection)
    {
        // If the cached accessory numbers are implausible for this slot, the configurator opens
        // instead of reusing the cache; otherwise the base class decides.
        if (Et200SpHelper.IsImplausibleAccessorySelection(TstServiceWrapper.ProductService, TargetSlot, cachedSelection.AccessoryMlfbs))
        {
            return AccessorySelectionContextAction.OpenConfigurator();
        }

        return base.ResolveActionForCachedSelection(cachedSelection);
    }
}
