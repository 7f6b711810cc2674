/*
 * Exposes the address of an AS-Interface network interface for editing and builds the list of
 * addresses it may take. The address list is rebuilt on every read: it starts from the addresses
 * already used by interfaces connected to the current network, offers the free "A" addresses 1 to
 * 31, and adds the "B" range when the interface's article supports it. Refresh raises change
 * notifications so that bound views read these values again.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
	/// <summary>
	/// Viewmodel for a AS-Interface port
	/// </summary>
    public class AsInterfaceViewModel : NetworkTypeBaseViewModel
    {
		/// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="configuratorCore">Core of the configurator</param>
        /// <param name="networkInterface">Selected network interface</param>
        public AsInterfaceViewModel(ConfiguratorCore configuratorCore, NetworkInterface networkInterface) : base(configuratorCore, networkInterface)
        {
        }

        /// <summary>
        /// Current set address of the interface
        /// </summary>
        public string? CurrentAddress
        {
            get => CurrentNetworkInterface?.Address;
            set
            {
                // Null, empty or unchanged values are ignored, so no notification is raised for
                // them; a non-null CurrentNetworkInterface is assumed here.
                if (string.IsNullOrEmpty(value) || CurrentNetworkInterface!.Address == value)
                {
                    return;
                }

                CurrentNetworkInterface!.Address = value;
                RaisePropertyChanged(nameof(CurrentAddress));
            }
        }

        /// <summary>
        /// Addresses that can be selected for the interface
        /// </summary>
        public IEnumerable<string>? AddressSpace
        {
            get
            {
                // Without a selected network there is nothing to check against, so no list is
                // offered at all.
                if (CurrentNetwork is null || CurrentNetwork.Network is null)
                {
                    return null;
                }

                // Addresses held by every interface connected to this network, including this
                // interface's own address.
                List<string> usedAddresses = [.. NetworkHelper.GetConnectedNetworkInterfaces(ConfiguratorCore.SolutionGraph, CurrentNetwork.Network).ToList().Select(port => port.Address)];

                List<string> addressSpace = [];

                // Yields "1A" through "31A"; 0 and 32 are excluded by the loop bounds.
                for (int i = 1; i < 32; i++)
                {
                    string address = i.ToString(CultureInfo.InvariantCulture) + "A"; 

                    // Keeps the interface's own address in the list even though it appears in
                    // usedAddresses, so the current selection stays selectable.
                    if(!usedAddresses.Contains(address) || address == CurrentNetworkInterface!.Address)
                    { 
                        addressSpace.Add(address);
                    }
                }

                // If no article is found, only the "A" addresses are returned.
                var article = NetworkHelper.GetArticleForNetworkInterface(ConfiguratorCore.SolutionGraph, CurrentNetworkInterface!);

                if (article is not null)
                {
                    bool has62slaves = false;

                    // The slave count is read only when the product lists an interface with the
                    // same name as this one.
                    if (ConfiguratorCore.ProductService.GetNetworkInterfacesWithNetworkPorts(article.Mlfb).Any(art => art.Key.Name == CurrentNetworkInterface!.Name))
                    {
                        has62slaves = ConfiguratorCore.ProductService.GetNetworkInterfaceProperties(article.Mlfb, CurrentNetworkInterface!, "AsInterface").Slaves == 62;
                    }

                    bool has62NeonSlaves = ConfiguratorCore.ProductService.GetPropertyValueById(article.Mlfb, "CanAsInterfaceBAdress", false).AsBool();

                    // Either flag enables "1B" to "31B", appended after all "A" entries with the
                    // same used-address rule.
                    if (has62slaves || has62NeonSlaves)
                    {
                        for (int i = 1; i < 32; i++)
                        {
                            string address = i.ToString(CultureInfo.InvariantCulture) + "B";

                            if (!usedAddresses.Contains(address) || address == CurrentNetworkInterface!.Address)
                            {
                                addressSpace.Add(address);
                            }
                        }
                    }
                }

                return addressSpace;
            }
        }

        /// <inheritdoc/>
		public override void Refresh(NetworkInterface networkInterface)
        {
            // The base refresh runs first, so the notifications below make bindings re-read the
            // values after it.
            base.Refresh(networkInterface);

            RaisePropertyChanged(nameof(Networks));
            RaisePropertyChanged(nameof(CurrentNetwork));
            RaisePropertyChanged(nameof(CurrentNetworkInterface));
            // AddressSpace has no backing field, so this notification makes views request a
            // freshly built list.
            RaisePropertyChanged(nameof(AddressSpace));
            RaisePropertyChanged(nameof(CurrentAddress));
        }
    }
}
