/*
 * Recomputes the list of compatible IPCs whenever the controller's "Type" or "DeliveryType" option
 * changes. It uses two inherited helpers: one fetches the fitting MLFBs from the model, and the
 * other sets them as the CompatibleIpc option's available values and tries to select one.
 */
using System;
using System.Collections.Generic;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions
{
    internal sealed class CompatibleIpcsChanged : SoftwareControllerConfiguratorTriggeredAction
    {
        public CompatibleIpcsChanged(ProductsConfiguratorMetaInfos metaInfos)
            : base(metaInfos)
        {
        }

        #region methods

        #endregion

        #region overrides / defaults

        public override IEnumerable<String> Triggers
        {
            // A new array is returned on each read.
            get { return new[] {"Type", "DeliveryType"}; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // The changed options are not read. The list is rebuilt from the model's current
            // state, so either trigger leads to the same work.
            IEnumerable<string> availableMlfbs = GetCompatibleIpcMlfbs(model);
            UserSelectionConfiguratorOptionalString compatibleIpcOption = SoftwareControllerConfiguratorStructureHelper.GetCompatibleIpcOption(model);

            SetAvailableValuesAndTrySelectValue(compatibleIpcOption, availableMlfbs);
        }

        #endregion
    }
}
