/*
 * Builds the single page of the base unit cover dialog. The page is titled assembly method when a
 * base carrier is possible and base unit otherwise.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP
{
    internal class BaseUnitCoverPageReferer : AccessorySelectionPageReferrer<BaseUnitCoverConfiguration>
    {
        protected override IEnumerable<AccessorySelectionPage> CreateAccessoryPagesInternal(BaseUnitCoverConfiguration configuration)
        {
            var pageNameKey = configuration.CanHaveBaseCarrier ? $"AccessorySelection.AssemblyMethod" : $"AccessorySelection.BaseUnit";
            var pageDescriptionKey = configuration.CanHaveBaseCarrier ? $"AccessorySelection.AssemblyMethod.Info" : $"AccessorySelection.BaseUnit.Info";

            // The options are passed in page order: assembly mode, type, base unit dropdown, then
            // the article presenter.
            yield return Page(pageNameKey, pageDescriptionKey, configuration,
                              configuration.AssemblyModeSelection, configuration.TypeSelection,
                              configuration.BaseUnitSelection,
                              configuration.ArticlePresenter);
        }
    }
}
