/*
 * Shows one DC 24 V network interface: its interface type from the property bag, the order number
 * of the article behind it, and whether its device is a consumer rather than a power supply.
 * RefreshInternal is the single path that adopts an interface, and both the constructor and
 * Refresh use it. Once an interface is held, the view model only switches to an interface with a
 * different Id.
 */
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using NetworkInterface=Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    /// <summary>
    /// ViewModel for the properties of a DC 24 V network interface.
    /// </summary>
    public class Dc24VoltNetworkInterfacePropertiesViewModel : InformationBaseViewModel
    {
        #region Fields

        private bool _isConsumer;
        private NetworkInterface _networkInterface;

        #endregion Fields

        public Dc24VoltNetworkInterfacePropertiesViewModel(ConfiguratorCore configuratorCore, NetworkInterface networkInterface)
            : base(configuratorCore, string.Empty)
        {
            // On construction no interface is held yet, so the given interface is adopted and its
            // values are announced.
            RefreshInternal(networkInterface);
        }

        #region Properties

        public bool IsConsumer
        {
            get { return _isConsumer; }
            private set
            {
                if (value == _isConsumer)
                {
                    return;
                }

                _isConsumer = value;
                RaisePropertyChanged(nameof(IsConsumer));
            }
        }

        /// <summary>
        /// Looked up in the solution graph on every read, so it follows the article without keeping
        /// its own copy.
        /// </summary>
        public string Mlfb => NetworkHelper.GetArticleForNetworkInterface(ConfiguratorCore.SolutionGraph, _networkInterface).Mlfb;

        /// <summary>
        /// Read from the interface's property bag; a value that is not a string yields null.
        /// </summary>
        public string Dc24VoltType => _networkInterface.GetProperty("Dc24VoltInterfaceType") as string;

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        public override bool IsIdentifiableStillInGraph()
        {
            if(_networkInterface == null)
            {
                return false;
            }
            return ConfiguratorCore.SolutionGraph.ExistsIdentifiable(_networkInterface);
        }

        /// <inheritdoc />
        public override void Refresh(object newObject)
        {
            base.Refresh(newObject);

            RefreshInternal(newObject);
        }

        /// <inheritdoc />
        public override void RefreshIfSameObject(object newObject)
        {
            // Objects that are not interfaces, and interfaces with another Id, are ignored.
            if (!(newObject is NetworkInterface networkInterface) ||
                networkInterface.Id != _networkInterface.Id)
            {
                return;
            }

            Refresh(networkInterface);
        }

        private void RefreshInternal(object newObject)
        {
            NetworkInterface networkInterface = newObject as NetworkInterface;

            if (_networkInterface != null)
            {
                // While an interface is held, null and same-Id objects are ignored, so a Refresh
                // with the same interface only runs the base refresh.
                if (networkInterface == null || networkInterface.Id == _networkInterface.Id)
                {
                    return;
                }
            }

            _networkInterface = networkInterface;
            RaisePropertyChanged(nameof(Dc24VoltType));
            RaisePropertyChanged(nameof(Mlfb));

            var device = ConfiguratorCore.SolutionGraph.GetDevice(networkInterface);

            // If the graph has no device for the interface, IsConsumer keeps its previous value.
            if (device == null)
            {
                return;
            }

            // Any device that is not a power supply counts as a consumer.
            IsConsumer = !Dc24VoltNetworkHelper.IsPowerSupply(device);
        }
        #endregion Methods
    }
}
