/*
 * Shows or hides the RemoteNetworksType option whenever RemoteNetworks changes. It is hidden when
 * no remote network is chosen or Scalance is chosen, and shown for any other value. This matches
 * the cases in which SetConnectionType offers no values.
 */
using Cyravex.Graph;

using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions.SystemPage
{
    internal class SetConnectionTypeVisibility : RemoteNetworksConfiguratorTriggeredAction
    {
        public SetConnectionTypeVisibility(ServiceWrapper serviceWrapper) : base(serviceWrapper)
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

            // With no value, ValueIsEqualTo would not match Scalance, so without this branch the
            // option would become visible.
            if (!remoteNetworksOption.HasValue)
            {
                remoteNetworksTypeOption.Visible= false;
                return;
            }
       
            
            remoteNetworksTypeOption.Visible = !remoteNetworksOption.ValueIsEqualTo("RemoteNetworksConfigurator.RemoteNetworks.Scalance");  
        }
    }
}
