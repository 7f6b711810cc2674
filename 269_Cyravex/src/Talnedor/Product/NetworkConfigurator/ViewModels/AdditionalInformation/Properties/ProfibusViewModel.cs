/*
 * Exposes Profibus properties of a network interface for display and editing. The constructor and
 * each Refresh look up the parent device in the solution graph and compute running modes from its
 * device type. Address and address space are read live from the current interface and network.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties;

public class ProfibusViewModel : NetworkTypeBaseViewModel
{
    public ProfibusViewModel(ConfiguratorCore configuratorCore, NetworkInterface networkInterface) : base(configuratorCore, networkInterface)
    {
        var device = configuratorCore.SolutionGraph.GetParent<Device>(networkInterface);

        RunningModes = GetRunningModes(networkInterface, device.DeviceTypeId);
    }

    /// <summary>
    /// The address space is computed with the current address, so Refresh raises it together with
    /// CurrentAddress.
    /// </summary>
    public IEnumerable<string> AddressSpace => ProfibusHelper.GetAddressSpace(ConfiguratorCore.SolutionGraph, CurrentNetwork?.Network, CurrentAddress);

    public string CurrentAddress
    {
        // Yields null when no interface is current.
        get => CurrentNetworkInterface != null ? CurrentNetworkInterface.Address : null;
        set
        {
            // Empty or unchanged values are ignored and raise no notification.
            if (string.IsNullOrEmpty(value) || CurrentNetworkInterface.Address == value)
                return;

            CurrentNetworkInterface.Address = value;
            RaisePropertyChanged("CurrentAddress");
        }
    }

    private IEnumerable<string> GetRunningModes(NetworkInterface networkInterface, string deviceTypeId)
    {
        return ProfibusHelper.GetRunningModes(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, networkInterface, deviceTypeId);
    }

    public override void Refresh(NetworkInterface networkInterface)
    {
        base.Refresh(networkInterface);

        var device = ConfiguratorCore.SolutionGraph.GetParent<Device>(networkInterface);

        // Recomputed because the new interface may belong to a device of another type.
        RunningModes = GetRunningModes(networkInterface, device.DeviceTypeId);

        RaisePropertyChanged("SelectedRunningMode");
        RaisePropertyChanged("Networks");
        RaisePropertyChanged("CurrentNetwork");
        RaisePropertyChanged("CurrentNetworkInterface");
        RaisePropertyChanged("AddressSpace");
        RaisePropertyChanged("CurrentAddress");
    }
}
