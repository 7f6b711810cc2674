/*
 * Shows the railway application option only when the chosen network component is a product that
 * carries either of two boolean properties, read through the product service.
 */
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System
{
    internal class SetRailwayApplication : TelecontrolConfiguratorTriggeredAction
    {
        public SetRailwayApplication(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "NetworkComponent";
            }
        }
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Only visibility is changed here, and the option's values are not touched.
            var isVisible = ShouldBeVisible(model);
            var controllerProductOption = model.GetRailwayApplicationOption();
            controllerProductOption.Visible = isVisible;
        }

        private bool ShouldBeVisible(IGraph model)
        {
            var networkComponentOption = model.GetNetworkComponentOption();
            // A hidden or unset network component hides the option before any product lookup.
            if (!networkComponentOption.IsVisibleAndHasValue())
            {
                return false;
            }

            // Both properties are read by product id with the third argument true and converted
            // with AsBool. Either one being true is enough.
            var hasRailwayApplicationWithoutModem = ServiceWrapper.ProductService.GetPropertyValueById(networkComponentOption.Value, "PMD_ACH475_001_000", true).AsBool();
            var hasRailwayApplicationWithModem = ServiceWrapper.ProductService.GetPropertyValueById(networkComponentOption.Value, "PMD_ABQ750_001_000", true).AsBool();
            return hasRailwayApplicationWithoutModem
                || hasRailwayApplicationWithModem;
        }
    }
}
