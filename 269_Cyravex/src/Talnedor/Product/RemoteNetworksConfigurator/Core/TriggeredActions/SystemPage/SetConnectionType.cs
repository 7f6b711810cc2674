/*
 * Sets the values offered for RemoteNetworksType whenever RemoteNetworks changes. If no remote
 * network is chosen or Scalance is chosen, the type gets an empty set of values. Otherwise it gets
 * the list from RemoteNetworksHelper.GetRemoteNetworksTypeValues.
 */
using Cyravex.Graph;
using System.Linq;

using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions.SystemPage
{
    internal class SetConnectionType : RemoteNetworksConfiguratorTriggeredAction
    {
        public SetConnectionType(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override System.Collections.Generic.IEnumerable<string> Triggers
        {
            get { yield return "RemoteNetworks"; }
        }

        public override void Execute(IGraph model, System.Collections.Generic.IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString remoteNetworksOption = StructureHelper.GetRemoteNetworksOption(model);
            UserSelectionConfiguratorOptionalString remoteNetworksTypeOption = StructureHelper.GetRemoteNetworksTypeOption(model);

            // Both cases leave no connection type to choose. SetConnectionTypeVisibility hides the
            // option under the same conditions.
            if (!remoteNetworksOption.HasValue || 
                remoteNetworksOption.ValueIsEqualTo("RemoteNetworksConfigurator.RemoteNetworks.Scalance"))  
            {
                SetAvailableValuesAndSelectValue(remoteNetworksTypeOption, Enumerable.Empty<string>());

                return;
            }

            var values= RemoteNetworksHelper.GetRemoteNetworksTypeValues();
            SetAvailableValuesAndSelectValue(remoteNetworksTypeOption, values);
        }
    }
}
