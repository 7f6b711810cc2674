/*
 * Fills the available-value lists of five IEC load default options when MainCircuitConfigurator
 * fires. Each option is fetched from the model by StructureHelper and given a list from a fresh
 * OptionsProvider, and no list is built from another option's value. The loads-in-duct,
 * installation method and cable type lists come from the same provider methods the IEC feeder
 * defaults use, so both option groups draw on the same sources.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class InitializeLoadDefaultsIec : TriggeredActionBase
    {
        public override IEnumerable<string> Triggers => new[] { "MainCircuitConfigurator" };

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            OptionsProvider optionsProvider = new OptionsProvider();

            UserSelectionConfiguratorOptionalString utilizationCategoryOption =
                StructureHelper.GetLoadDefaultsIecUtilizationCategoryOption(model);
            UserSelectionConfiguratorOptionalString minimumCrossSectionOption =
                StructureHelper.GetLoadDefaultsIecMinimumCrossSectionOption(model);
            UserSelectionConfiguratorOptionalString noOfLoadsInDuct =
                StructureHelper.GetLoadDefaultsIecNoOfLoadsInDuctOption(model);
            UserSelectionConfiguratorOptionalString loadDefaultsIecInstallationMethodOption = StructureHelper.GetLoadDefaultsIecInstallationMethodOption(model);
            UserSelectionConfiguratorOptionalString loadDefaultsIecCableTypeOption = StructureHelper.GetLoadDefaultsIecCableTypeOption(model);

            SetAvailableValues(utilizationCategoryOption, optionsProvider.UtilizationCategoriesIec());
            // The minimum cross section option takes the IEC cross section list as the provider
            // returns it, with no other option's value passed in.
            SetAvailableValues(minimumCrossSectionOption, optionsProvider.CrossSectionsIec());
            SetAvailableValues(noOfLoadsInDuct, optionsProvider.NoOfLoadsInDuctIec());
            SetAvailableValues(loadDefaultsIecInstallationMethodOption, optionsProvider.InstallationMethodsIec());
            SetAvailableValues(loadDefaultsIecCableTypeOption, optionsProvider.CableTypesIec());
        }

        /// <summary>
        /// Returns false for any id, so nothing is reported as preferred.
        /// </summary>
        protected override bool IsPrefered(string id) => false;
    }
}
