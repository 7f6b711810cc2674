/*
 * Fills the DownloadOrDvd option with the newest open development kit software articles when the
 * configurator root is triggered. It finds the option through the structure helper and fetches the
 * article list through the helper. It then hands both to the base class method, which sets the
 * available values and selects one.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.TriggeredActions
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Initializes the available software versions on the main page.
    /// </summary>
    internal class InitializeMainPage : ProductsConfiguratorTriggeredAction
    {
        public InitializeMainPage(ProductsConfiguratorMetaInfos metaInfos) : base(metaInfos)
        {
        }

        /// <inheritdoc />
        public override IEnumerable<string> Triggers
        {
            get
            {
                // Matches the root composition name given in
                // OpenDevelopmentKitConfiguratorFactory.CreateRootGraph.
                yield return "OpenDevelopmentKitConfigurator";
            }
        }

        /// <inheritdoc />
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString softwareOption = OpenDevelopmentKitConfiguratorStructureHelper.GetSoftwareOption(model);

            // The meta infos passed to the constructor supply the product service for this lookup.
            var softwareToSelect = OpenDevelopmentKitConfiguratorHelper.GetSoftwareVersion(ProductsConfiguratorMetaInfos);
            SetAvailableValuesAndSelectValue(softwareOption, softwareToSelect);
        }
    }
}
