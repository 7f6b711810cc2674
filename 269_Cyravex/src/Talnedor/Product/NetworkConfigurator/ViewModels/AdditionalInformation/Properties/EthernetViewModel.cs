/*
 * Exposes an Ethernet interface's address and subnet mask as IPAddress values for binding, keeping
 * them as strings on the base view model's current network interface. Getters parse those strings,
 * and setters write back only on change and raise a change notification. Refresh re-raises
 * notifications for every displayed property after the base loads the new interface.
 */
using System.Net;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Business.SelectionTool.Model.Network;


namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    public class EthernetViewModel : NetworkTypeBaseViewModel
    {
        public EthernetViewModel(ConfiguratorCore configuratorCore, NetworkInterface networkInterface)
            : base(configuratorCore, networkInterface)
        {
        }

        public IPAddress CurrentAddress
        {
            get
            {
                if (!string.IsNullOrEmpty(CurrentNetworkInterface.Address))
                {
                    return IPAddress.Parse(CurrentNetworkInterface.Address);
                }

                return IPAddress.Any;
            }
            set
            {
                // Comparing string forms skips the write and the notification when the same
                // address is set again.
                if (CurrentNetworkInterface.Address == value.ToString())
                {
                    return;
                }

                CurrentNetworkInterface.Address = value.ToString();

                RaisePropertyChanged(nameof(CurrentAddress));
            }
        }

        public override void Refresh(NetworkInterface networkInterface)
        {
            // The base refresh runs first so the notifications below report the new interface's
            // values.
            base.Refresh(networkInterface);
            RaisePropertyChanged(nameof(Networks));
            RaisePropertyChanged(nameof(CurrentNetwork));
            RaisePropertyChanged(nameof(CurrentNetworkInterface));
            RaisePropertyChanged(nameof(CurrentAddress));
            RaisePropertyChanged(nameof(Subnetmask));
        }

        public IPAddress Subnetmask
        {
            get
            {
                if (string.IsNullOrEmpty(CurrentNetworkInterface.SubnetMask))
                {
                    return IPAddress.Any;
                }

                return IPAddress.Parse(CurrentNetworkInterface.SubnetMask);
            }
            set
            {
                if (CurrentNetworkInterface.SubnetMask == value.ToString())
                {
                    return;
                }

                CurrentNetworkInterface.SubnetMask = value.ToString();

                RaisePropertyChanged(nameof(Subnetmask));
            }
        }
    }
}
