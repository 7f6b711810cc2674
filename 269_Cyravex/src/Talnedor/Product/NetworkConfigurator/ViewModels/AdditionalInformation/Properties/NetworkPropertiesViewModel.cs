/*
 * Shows one Network from the solution graph with its id, type and a renamable name. Refresh swaps
 * the reference only for a network with another id and always re-announces name and type, and
 * RefreshIfSameObject passes on only updates for the shown network's id.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    public class NetworkPropertiesViewModel : InformationBaseViewModel
    {
        private Network _network;

        public NetworkPropertiesViewModel(ConfiguratorCore configuratorCore, Network network)
            : base(configuratorCore, string.Empty)
        {
            _network = network;
        }

        public string NetworkId
        {
            get { return _network.Id; }
        }

        public string NetworkName
        {
            get { return _network.Name; }

            set
            {
                // Null or empty names are ignored; any other value, including one of only spaces,
                // is stored exactly as given.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _network.Name = value;
                RaisePropertyChanged();
            }
        }

        public string NetworkType
        {
            get { return _network.NetworkType; }
        }

        public override bool IsIdentifiableStillInGraph()
        {
            if (_network == null)
            {
                return false;
            }

            return ConfiguratorCore.SolutionGraph.ExistsIdentifiable(_network);
        }

        public override void Refresh(object newObject)
        {
            base.Refresh(newObject);

            // With a matching id the old reference stays; either way NetworkName and NetworkType
            // are re-announced.
            if (newObject is Network && ((Network) newObject).Id != _network?.Id)
            {
                _network = newObject as Network;
            }

            RaisePropertyChanged("NetworkName");
            RaisePropertyChanged("NetworkType");
        }

        public override void RefreshIfSameObject(object newObject)
        {
            var refreshNetwork = newObject as Network;

            if (null != refreshNetwork && NetworkId == refreshNetwork.Id)
            {
                Refresh(refreshNetwork);
            }
        }

        public override void Reset()
        {
            base.Reset();
            // After this, IsIdentifiableStillInGraph returns false until a Refresh with a Network
            // supplies one again, since any id differs from a null network's.
            _network = null;
        }
    }
}
