/*
 * Turns a PotDisConfiguration into one accessory page that holds all of its options in display
 * order.
 */
using System.Collections.Generic;


namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP;
class PotDisPageReferer : AccessorySelectionPageReferrer<PotDisConfiguration>
{
    protected override IEnumerable<AccessorySelectionPage> CreateAccessoryPagesInternal(PotDisConfiguration configuration)
    {
        // The title and info keys follow CanHaveBaseCarrier: assembly-method keys when a carrier
        // is possible, base-unit keys otherwise.
        var fristStepText = configuration.CanHaveBaseCarrier ? "AccessorySelection.AssemblyMethod" : "AccessorySelection.BaseUnit";
        var secondStepText = configuration.CanHaveBaseCarrier ? "AccessorySelection.AssemblyMethod.Info" : "AccessorySelection.BaseUnit.Info";
        yield return Page(fristStepText, secondStepText, configuration, configuration.AssemblyModeSelection, configuration.TypeSelection, configuration.BaseUnitSelection, configuration.ArticlePresenter, configuration.ColorCodeLabelSelection);
    }
}
