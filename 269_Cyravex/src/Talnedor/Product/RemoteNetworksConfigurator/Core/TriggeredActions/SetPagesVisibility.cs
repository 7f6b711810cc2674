/*
 * Sets whether the Result and Networks pages are visible from the connection type, the remote
 * network choice and the number of Braridex product units. It reruns when the connection type, the
 * unit list or the System page changes.
 */
using Cyravex.Graph;

using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions
{
    internal class SetPagesVisibility : RemoteNetworksConfiguratorTriggeredAction
    {
        public SetPagesVisibility(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override System.Collections.Generic.IEnumerable<string> Triggers
        {
            get
            {
                // RemoteNetworks is not a trigger, yet Execute also reads it.
                yield return "RemoteNetworksType";
                yield return "BraridexProductUnits";
                yield return "System";
            }
        }

        public override void Execute(IGraph model, System.Collections.Generic.IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString remoteNetworksType = StructureHelper.GetRemoteNetworksTypeOption(model);
            UserSelectionConfiguratorComposition resultPage = StructureHelper.GetPage(model, "Result");
            UserSelectionConfiguratorComposition networksPage = StructureHelper.GetPage(model, "Networks");
            UserSelectionConfiguratorList braridexProductList = StructureHelper.GetBraridexProductUnitsList(model);
            UserSelectionConfiguratorOptionalString remoteNetworksOption = StructureHelper.GetRemoteNetworksOption(model);

            // Example: connection type Services hides Result; any other type, or no value, shows
            // it.
            resultPage.Visible= !remoteNetworksType.ValueIsEqualTo("RemoteNetworksConfigurator.ConnectionType.Services");
            bool hasBraridexProducts = braridexProductList.Count >= 1;
            // Networks is shown for type Product with at least one unit, or whenever
            // RemoteNetworks is Scalance, whatever the type. Type Product with an empty list hides
            // it unless Scalance is chosen.
            networksPage.Visible = (remoteNetworksType.ValueIsEqualTo("RemoteNetworksConfigurator.ConnectionType.Product") && hasBraridexProducts) ||
                remoteNetworksOption.ValueIsEqualTo("RemoteNetworksConfigurator.RemoteNetworks.Scalance");
        }
    }
}
