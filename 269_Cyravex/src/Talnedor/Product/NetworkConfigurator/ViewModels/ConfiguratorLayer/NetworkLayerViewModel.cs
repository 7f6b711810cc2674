using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.ConfiguratorLayer
{
    /// <summary>
    ///  The container layer of easel in NetworkingConfigurator.
    /// </summary>
    public class NetworkLayerViewModel : LayerBaseViewModel
    {
        #region Private Fileds

        private Network _network;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkLayerViewModel"/> class.
        /// </summary>
        /// <param name="network">The network on this netsolution.</param>
        /// <param name="configuratorCore">The configurator Core.</param>
        public NetworkLayerViewModel(Network network, ConfiguratorCore configuratorCore)
            : base("NetworkingViewer.MasterLayer.Network", configuratorCore)
        {
            _network = network;
            Name = _network.Name;
            LayerBaseElementId = _network.Id;
            // Only the displayed state is set here, so building the layer doesn't write visibility
            // back to the network.
            ChangedOnlyDisplayVisibleState(_network.NetworkingVisibility);
        }

        /// <summary>
        /// Gets the network on the layer.
        /// </summary>
        /// <returns>The network.</returns>
        public override object GetLayerBaseElement()
        {
            return _network;
        }

        /// <summary>
        /// Called when the visible state changed.
        /// </summary>
        /// <param name="visibilityState">if set to <c>true</c> [visibility state].</param>
        protected override void OnVisibilityStateChanged(bool visibilityState)
        {
            // Blocks Refresh while the network is written, so a change notification raised by that
            // write doesn't overwrite the layer state.
            CanUpdateFromOutside = false;
            _network.NetworkingVisibility = visibilityState;
            CanUpdateFromOutside = true;
        }

        #region IViewModel Members

        /// <summary>
        /// Refresh observable entities.
        /// </summary>
        public override void Refresh()
        {
            // Skipped while this layer is writing visibility itself; see OnVisibilityStateChanged.
            if (!CanUpdateFromOutside)
            {
                return;
            }

            Name = _network.Name;
            ChangedOnlyDisplayVisibleState(_network.NetworkingVisibility);
            base.Refresh();
        }
        
        /// <summary>
        /// Resets this instance.
        /// </summary>
        public override void Reset()
        {
            // The network must not be used after Reset; GetLayerBaseElement then returns null.
            _network = null;
            base.Reset();
        }

        #endregion
    }
}
