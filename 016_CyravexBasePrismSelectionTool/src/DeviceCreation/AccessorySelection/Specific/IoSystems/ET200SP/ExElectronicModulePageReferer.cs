/*
 * Shows the Ex electronic module dialog as one base unit page with fixed title and description
 * keys, holding the dropdown and the article presenter.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP
{
    internal class ExElectronicModulePageReferer : AccessorySelectionPageReferrer<ExElectronicModuleConfiguration>
    {
        protected override IEnumerable<AccessorySelectionPage> CreateAccessoryPagesInternal(ExElectronicModuleConfiguration configuration)
        {
            yield return Page("AccessorySelection.BaseUnit", "AccessorySelection.BaseUnit.Info", configuration,
                              configuration.ExElectronicModuleBaseUnitSelection,
                              configuration.ArticlePresenter);
        }
    }
}
