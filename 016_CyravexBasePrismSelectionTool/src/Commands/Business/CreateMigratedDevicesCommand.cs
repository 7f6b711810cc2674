/*
 * Reconnects migrated devices to new networks cloned from their old Profinet and Profibus
 * networks. DeviceToNetworkMap maps device Ids to their old logical connections. OnSubGraphsAdded
 * groups those connections by network and creates one new network per old one: Ethernet, or
 * Profibus when KeepProfibus is set and the old one was Profibus. It then connects each listed
 * device through its first unaddressed interface of the new type. That interface's settings are
 * copied from the source interface, or, for Profibus to Ethernet, derived from the Profibus
 * station address. The returned facts are the distinct old networks named in the map, not the new
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Net;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class CreateMigratedDevicesCommand : AddSubGraphsCommand
{

    public CreateMigratedDevicesCommand()
    {
        // The constructor turns off equipment-identifier inheritance; callers may set it again
        // before execution.
        InheritEquipmentIdentifier = false;
    }

    /// <summary>
    /// Must not be null, or CheckExecuteParameter throws; an empty map makes OnSubGraphsAdded
    /// create nothing and return no facts.
    /// </summary>
    public Dictionary<string, IEnumerable<LogicalConnection>> DeviceToNetworkMap { get; set; }
    public bool KeepProfibus { get; set; }

    private void AddDevicesToClonedNetworks()
    {
        // Flattens the map into (connection, network, device Id) triples grouped by old network;
        // for example, devices D1 and D2 both on network N give one group, so a single new network
        // serves both.
        var newNetworkMap = DeviceToNetworkMap.SelectMany(devCon => devCon.Value.Select(lc => (Connection: lc, lc.Network, DeviceId: devCon.Key)))
                                             .GroupBy(pair => pair.Network);
        foreach (var newNetworkGrouping in newNetworkMap)
        {
            var network = newNetworkGrouping.Key;
            // Networks of any other type get no clone, and their devices are not reconnected.
            if (network.NetworkType is "Profinet" or "Profibus")
            {
                string newNetworkType = "Ethernet";
                if (KeepProfibus && network.NetworkType == "Profibus")
                {
                    newNetworkType = "Profibus";
                }

                var newNetwork = SolutionFactory.CreateNetwork(newNetworkType);
                // An old network "Line1" becomes "Line1_M"; the new network is added to the
                // solution before any device is connected to it.
                newNetwork.Name = network.Name + "_M";
                SolutionGraph.GetSolution().Add(newNetwork, SolutionGraph);

                foreach (var networkGroupingTuple in newNetworkGrouping)
                {
                    AddDeviceToNetwork(networkGroupingTuple.DeviceId, networkGroupingTuple.Connection.NetworkInterface, newNetwork);
                }
            }
        }
    }

    private IEnumerable<Identifiable> AddDevicesToNetworksInternal()
    {
        AddDevicesToClonedNetworks();
        return DeviceToNetworkMap.Values.SelectMany(tuple => tuple.Select(lc => lc.Network)).Distinct();
    }

    private void AddDeviceToNetwork(string deviceId, NetworkInterface sourceInterface, Network newNetwork)
    {
        // A device Id that is not in the graph, or a device without a matching interface, is
        // skipped without error.
        var device = SolutionGraph.GetIdentifiables<Device>().FirstOrDefault(dev => dev.Id == deviceId);
        if (device == null)
        {
            return;
        }

        var newInterface = device.GetNetworkInterfaces(SolutionGraph)
                                 .FirstOrDefault(ni => ni.NetworkType == newNetwork.NetworkType && ni.Address == null);
        if (newInterface == null)
        {
            return;
        }

        CreateConnectNewInterface(sourceInterface, newNetwork, newInterface);
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        if (DeviceToNetworkMap == null)
        {
            throw new CommandException($"{nameof(DeviceToNetworkMap)}");
        }

        return base.CheckExecuteParameter(parameter);
    }

    private void CreateConnectNewInterface(NetworkInterface sourceInterface, Network newNetwork, NetworkInterface newInterface)
    {
        // For a Profibus target, settings are copied only when the source was also Profibus;
        // otherwise the interface is connected with its values unchanged.
        if (newNetwork.NetworkType == "Profibus")
        {
            PrepareProfibusInterface(sourceInterface, newInterface);
        }
        else
        {
            PrepareProfinetInterface(sourceInterface, newInterface, newNetwork);
        }

        // The connection is made only after the interface's address and mode are prepared.
        NetworkHelper.Connect(SolutionGraph, newInterface, newNetwork);
    }

    private static string CreateIpByReplacingLastAddressComponent(System.Net.IPAddress newIp, string lastComponent)
    {
        var ipElements = newIp.ToString().Split('.').ToList();
        ipElements.RemoveAt(3);
        ipElements.Add(lastComponent);
        return string.Join(".", ipElements);
    }

    protected override IEnumerable<IIdentifiable<string>> OnSubGraphsAdded()
    {
        if (DeviceToNetworkMap.Any())
        {
            var resultFacts = AddDevicesToNetworksInternal();

            return resultFacts;
        }

        return Enumerable.Empty<IIdentifiable<string>>();
    }

    private static void PrepareProfibusFromProfibusNetwork(INetworkInterface sourceInterface, INetworkInterface newInterface)
    {
        newInterface.Address = sourceInterface.Address;
        newInterface.RunningMode = sourceInterface.RunningMode;
    }

    private static void PrepareProfibusInterface(INetworkInterface sourceInterface, INetworkInterface newInterface)
    {
        if (sourceInterface.NetworkType == "Profibus")
        {
            PrepareProfibusFromProfibusNetwork(sourceInterface, newInterface);
        }
    }

    private void PrepareProfinetFromProfibusInterface(INetworkInterface sourceInterface, NetworkInterface newInterface, Network newNetwork)
    {
        var nextFreeIpInNetwork = NetworkHelper.FindNextFreeIpInNetwork(SolutionGraph, newNetwork);
        var ipByAppendingLastAddressComponent = CreateIpByReplacingLastAddressComponent(nextFreeIpInNetwork, sourceInterface.Address);
        newInterface.Address = NetworkHelper.IsAddressInUse(SolutionGraph, newNetwork, ipByAppendingLastAddressComponent)
            ? nextFreeIpInNetwork.ToString()
            : ipByAppendingLastAddressComponent;
        // Profibus-derived interfaces always become IoDevice with a class C subnet mask.
        newInterface.RunningMode = "IoDevice";
        newInterface.SubnetMask = IpAddressHelper.SubnetMasks.ClassC.ToString();
    }

    private static void PrepareProfinetFromProfinetInterface(NetworkInterface sourceInterface, NetworkInterface newInterface)
    {
        // Address, running mode and subnet mask are taken unchanged from the old Profinet
        // interface.
        newInterface.Address = sourceInterface.Address;
        newInterface.RunningMode = sourceInterface.RunningMode;
        newInterface.SubnetMask = sourceInterface.SubnetMask;
    }

    private void PrepareProfinetInterface(NetworkInterface sourceInterface, NetworkInterface newInterface, Network newNetwork)
    {
        // An interface that already has an address keeps it, and none of its settings are changed.
        if (newInterface.Address != null)
        {
            return;
        }

        if (sourceInterface.NetworkType == "Profibus")
        {
            PrepareProfinetFromProfibusInterface(sourceInterface, newInterface, newNetwork);
        }
        else
        {
            PrepareProfinetFromProfinetInterface(sourceInterface, newInterface);
        }
    }
}
