using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.ConfiguratorLayer
{
    /// <summary>
    ///  The container layer of easel in NetworkingConfigurator.
    /// </summary>
    public class TransmissionMediumLayerViewModel : LayerBaseViewModel
    {
        #region Private Fileds

        private ITransmissionMedium _transmissionMedium;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TransmissionMediumLayerViewModel"/> class.
        /// </summary>
        /// <param name="transmissionMedium">The transmission medium on this netsolution.</param>
        /// <param name="configuratorCore">The configurator Core.</param>
        public TransmissionMediumLayerViewModel(ITransmissionMedium transmissionMedium, ConfiguratorCore configuratorCore)
            : base("NetworkingViewer.MasterLayer.TransmissionMedium", configuratorCore)
        {
            _transmissionMedium = transmissionMedium;
            // The constructor shows Name, but Refresh shows MediumName, so the label can change on
            // the first refresh.
            Name = _transmissionMedium.Name;
            LayerBaseElementId = _transmissionMedium.Id;
            // Only the displayed state is set, so building the layer doesn't write visibility back
            // to the medium.
            ChangedOnlyDisplayVisibleState(_transmissionMedium.NetworkingVisibility);
        }

        /// <summary>
        /// Gets the transmission medium on the layer.
        /// </summary>
        /// <returns>The transmission medium.</returns>
        public override object GetLayerBaseElement()
        {
            return _transmissionMedium;
        }

        /// <summary>
        /// Called when the visible state changed.
        /// </summary>
        /// <param name="visibilityState">if set to <c>true</c> [visibility state].</param>
        protected override void OnVisibilityStateChanged(bool visibilityState)
        {
            // Blocks Refresh during the write so the change notification it raises is ignored by
            // this layer.
            CanUpdateFromOutside = false;
            _transmissionMedium.NetworkingVisibility = visibilityState;
            CanUpdateFromOutside = true;
        }

        #region IViewModel Members

        /// <summary>
        /// Refresh observable entities.
        /// </summary>
        public override void Refresh()
        {
            // Skipped while this layer is writing visibility itself.
            if (!CanUpdateFromOutside)
            {
                return;
            }

            // Shows MediumName, not Name as in the constructor.
            Name = _transmissionMedium.MediumName;
            ChangedOnlyDisplayVisibleState(_transmissionMedium.NetworkingVisibility);
            base.Refresh();
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public override void Reset()
        {
            _transmissionMedium = null;
            base.Reset();
        }

        #endregion
    }
}
