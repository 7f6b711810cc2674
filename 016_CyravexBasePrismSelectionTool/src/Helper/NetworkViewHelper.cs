/*
 * Removes a selection of network elements from one of three netviews. A caller fills
 * PlacementLocation and any of the five selection collections, then calls RemoveNetwork.
 * RemoveNetwork dispatches on the view to a routine that first rejects element kinds that view
 * does not handle, then removes or resets the remaining elements in the shared graph. Each routine
 * collects the identifiables it touched into one list, and RemoveNetwork turns that list into the
 * result.
 */
using Cyravex.Base.Prism.SelectionTool.Commands;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Base.Prism.SelectionTool.Helper;

public class NetworkViewHelper
{
    /// <summary>
    /// Shared solution graph that every removal and reset acts on; it is changed in place.
    /// </summary>
    private readonly ISolutionGraph _graph;

    public NetworkViewHelper(ISolutionGraph graph)
    {
        _graph = graph;
    }

    /// <summary>
    /// Chooses the removal routine; null, or any view not matched in RemoveNetwork, leaves the
    /// graph unchanged and yields an empty result.
    /// </summary>
    public PlacementLocations? PlacementLocation { get; set; }

    public IEnumerable<Device> Devices { get; set; }

    public IEnumerable<Port> Ports { get; set; }

    public IEnumerable<Network> Networks { get; set; }

    public IEnumerable<NetworkInterface> NetworkInterfaces { get; set; }

    public IEnumerable<ITransmissionMedium> TransmissionMediums { get; set; }

    public object[] RemoveNetwork()
    {
        var affectedIdentifiables = new List<Identifiable>();
        switch (PlacementLocation)
        {
            case PlacementLocations.LogicalNetview:
                RemoveNetworkComponentsFromLogical(affectedIdentifiables);
                break;
            case PlacementLocations.PhysicalNetview:
                RemoveNetworkComponentsFromPhysical(affectedIdentifiables);
                break;
            case PlacementLocations.Dc24VoltNetview:
                RemoveNetworkComponentsFromDc24Volt(affectedIdentifiables);
                break;
        }

        // Null entries are dropped, then DistinctBy keeps the first item per Id, so a device
        // reached through two of its interfaces is reported once.
        return affectedIdentifiables.Where(item => default != item).DistinctBy(item => item.Id).OfType<object>().ToArray();
    }

    private void RemoveNetworkComponentsFromLogical(ICollection<Identifiable> affectedIdentifiables)
    {
        // Both checks run before anything is removed, so a rejected selection leaves the graph
        // untouched; null and empty collections pass.
        if (TransmissionMediums?.Any() ?? false)
        {
            throw new CommandException("transmission Mediums can only be removed in physical netview.");
        }

        if (Ports?.Any() ?? false)
        {
            throw new CommandException("ports can only be removed in physical netview.");
        }

        if (null != Devices)
        {
            foreach (var device in Devices)
            {
                _graph.Remove(device);
                affectedIdentifiables.Add(device);
            }
        }

        if (null != NetworkInterfaces)
        {
            foreach (var networkInterface in NetworkInterfaces)
            {
                // The interface itself is not reported; its network, when there is one, and its
                // owning device are, and then its logical settings are reset.
                var network = _graph.GetNetwork(networkInterface);
                if (null != network)
                {
                    affectedIdentifiables.Add(network);
                }

                var logDevice = _graph.GetDeviceForNetworkInterface(networkInterface);
                affectedIdentifiables.Add(logDevice);

                _graph.ResetLogicalNetworkingProperties(networkInterface);
            }
        }

        if (null != Networks)
        {
            foreach (var network in Networks)
            {
                // ToList snapshots the connected interfaces, so the loop is unaffected if
                // resetting one changes what GetConnectedNetworkInterfaces would yield.
                foreach (var networkInterface in _graph.GetConnectedNetworkInterfaces(network).ToList())
                {
                    _graph.ResetLogicalNetworkingProperties(networkInterface);
                    var dev = _graph.GetDeviceForNetworkInterface(networkInterface);
                    affectedIdentifiables.Add(dev);
                }

                // The network is removed only after every interface on it was reset.
                affectedIdentifiables.Add(network);
                _graph.Remove(network);
            }
        }
    }

    private void RemoveNetworkComponentsFromPhysical(List<Identifiable> allDevices)
    {
        // Interfaces and networks are refused here before any change, mirroring the other views,
        // which refuse mediums and ports.
        if (NetworkInterfaces?.Any() ?? false)
        {
            throw new CommandException("networkInterfaces can only be removed in logical/dc24volt netview.");
        }

        if (Networks?.Any() ?? false)
        {
            throw new CommandException("networks can only be removed in logical/dc24volt netview.");
        }

        if (null != Devices)
        {
            foreach (var device in Devices)
            {
                // The affected devices come from the reset's out list; the selected device is
                // removed from the graph only after that reset.
                _graph.ResetPhysicalNetworkingProperties(device, out var devices);
                allDevices.AddRange(devices);
                _graph.Remove(device);
            }
        }

        List<Device> mediumDevices = null;
        // Mediums and ports are only reset here, not removed from the graph.
        if (null != TransmissionMediums)
        {
            foreach (var medium in TransmissionMediums)
            {
                // Each call gives the devices of that medium; they
                // are added to the result.
                _graph.ResetPhysicalNetworkingProperties(medium, out mediumDevices);
                allDevices.AddRange(mediumDevices);
            }
        }

        List<Device> portDevices = null;
        if (null != Ports)
        {
            foreach (var port in Ports)
            {
                _graph.ResetPhysicalNetworkingProperties(port, out portDevices);
                allDevices.AddRange(portDevices);
            }
        }
    }

    private void RemoveNetworkComponentsFromDc24Volt(List<Identifiable> affectedIdentifiables)
    {
        // Same checks and steps as the logical routine, except that interfaces are reset with
        // ResetDc24VoltNetworkingProperties; the messages name the physical netview as the place
        // where mediums and ports are removed.
        if (TransmissionMediums?.Any() ?? false)
        {
            throw new CommandException("transmission Mediums can only be removed in physical netview.");
        }

        if (Ports?.Any() ?? false)
        {
            throw new CommandException("ports can only be removed in physical netview.");
        }

        if (null != Devices)
        {
            foreach (var device in Devices)
            {
                _graph.Remove(device);
                affectedIdentifiables.Add(device);
            }
        }

        if (null != NetworkInterfaces)
        {
            foreach (var networkInterface in NetworkInterfaces)
            {
                var network = _graph.GetNetwork(networkInterface);
                if (null != network)
                {
                    affectedIdentifiables.Add(network);
                }

                var dc24VoltDevice = _graph.GetDeviceForNetworkInterface(networkInterface);
                affectedIdentifiables.Add(dc24VoltDevice);

                _graph.ResetDc24VoltNetworkingProperties(networkInterface);
            }
        }

        if (null != Networks)
        {
            foreach (var network in Networks)
            {
                // Snapshot taken for the same reason as in the logical routine, before each
                // interface is reset.
                foreach (var networkInterface in _graph.GetConnectedNetworkInterfaces(network).ToList())
                {
                    _graph.ResetDc24VoltNetworkingProperties(networkInterface);
                    var dev = _graph.GetDeviceForNetworkInterface(networkInterface);
                    affectedIdentifiables.Add(dev);
                }

                affectedIdentifiables.Add(network);
                _graph.Remove(network);
            }
        }
    }
}
