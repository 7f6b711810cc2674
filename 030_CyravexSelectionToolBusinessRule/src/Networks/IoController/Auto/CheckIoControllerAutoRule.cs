using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Exceptions;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.ComponentModel;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Networks.IoController;
using Cyravex.Transaction;
using System.Collections.Specialized;
using System.Linq;
namespace Cyravex.SelectionTool.Business.Rules.Networks.IoController.Auto;

/// <summary>
/// Diese Regel prüft, ob das Gerät über Profinet mit anderen Steuerungskomponenten verbunden ist. Wenn ja, werden die 
/// Werte für den "IO-Controller", die Hilfseigenschaft "IsIoDevice" und die Verbindung der Geräte gesetzt oder entfernt.
/// </summary>
public class CheckIoControllerAutoRule : BaseRule
{
    
    /// <summary>
    /// Creates a new rule.
    /// </summary>
    public CheckIoControllerAutoRule() : base()
    {
        RuleType = "Auto";
    }

    /// <summary>
    /// Überprüft, ob eine Anpassung des Geräts notwendig ist und führt diese bei Bedarf durch.
    /// </summary>
    /// <param name="solutionGraph">Das Lösungsgraph-Objekt, das als Parameter verwendet wird.</param>
    /// <param name="device">Das Gerät, dessen Zustand überprüft werden soll.</param>
    /// <returns>True, wenn das Gerät aktualisiert wurde, andernfalls False.</returns>
    private bool CheckDevice(ISolutionGraph solutionGraph, Device device)
    {
        // The return value decides whether Then replaces the device subgraph, so every branch that
        // writes to the graph must set this flag.
        var hasChanged = false;

        var firstNetworkInterface = IoControllerHelper.GetFirstProfinetNetworkInterface(solutionGraph, ProductService, device);

        var currentIsIoDeviceValue = GetIsIoDeviceCurrentValue(firstNetworkInterface);
        var isIoDevice = IoControllerHelper.IsIoDevice(solutionGraph, ProductService, device);

        // Writing only on a difference keeps an unchanged device from reporting a change and
        // triggering another subgraph replacement.
        if (currentIsIoDeviceValue != isIoDevice)
        {
            firstNetworkInterface["IsIoDevice"] = isIoDevice;
            hasChanged = true;
        }

        // This only ever keeps the current controller or clears it: a controller that is no longer
        // among the possible ones becomes null, and no new controller is picked here.
        var mustIoController = GetIoControllerMustValue(solutionGraph, device, isIoDevice);

        if (IoControllerHelper.GetCurrentIoController(solutionGraph, ProductService, device) != mustIoController)
        {
            IoControllerHelper.SetIoController(solutionGraph, ProductService, device, mustIoController);
            hasChanged = true;
        }

        // Interfaces reached through the device's connections are compared with the interfaces
        // actually on its Ethernet networks; a connection whose partner is no longer on a shared
        // network means a link went away.
        var mustConnectedDevices = GetMustConnectedDevices(solutionGraph, firstNetworkInterface, device);
        var currentConnectedDevices = GetCurrentConnectedDevices(solutionGraph, device).ToList();

        // Each missing partner marks the device as changed, but the controller is reset only when
        // the current transaction recorded the removal of a network or logical connection.
        foreach (var item in mustConnectedDevices)
        {
            if (!currentConnectedDevices.Contains(item))
            {
                if (WasNetworkOrLogicalConnectionRemoved())
                {
                    ResetIoController(solutionGraph, device, item.Item1);
                }
                hasChanged = true;
            }
        }
        return hasChanged;
    }

    /// <summary>
    /// Ruft alle aktuellen verbundenen Geräte mit dem angegebenen Gerät ab.
    /// </summary>
    /// <param name="graph">Der Solution Graph.</param>
    /// <param name="device">Das Gerät, das verwendet wird, um die verbundenen Geräte abzurufen.</param>
    /// <returns>Eine Sammlung von Tuples, die die verbundenen Geräte und deren Netzwerkinterfaces enthalten.</returns>
    private static IEnumerable<Tuple<Device, NetworkInterface>> GetCurrentConnectedDevices(ISolutionGraph graph, Device device)
    {

        // Distinct keeps an interface that lies on more than one Ethernet network from being
        // reported twice.
        var networkInterfaces = device.GetNetworks(graph, ["Ethernet"]).SelectMany((Network network) => NetworkHelper.GetNetworkInterfaces(graph, network)).Distinct();

        foreach (var networkInterface in networkInterfaces)
        {
            var connectedDevice = NetworkHelper.GetDeviceForNetworkInterface(graph, networkInterface);

            // The device's own interfaces are skipped, so only other devices are returned.
            if (connectedDevice != device)
            {
                yield return new(connectedDevice, networkInterface);
            }
             
        }
    }

    /// <summary>
    /// Gibt das erforderliche IO-Controller-Gerät für das gegebene Gerät zurück.
    /// </summary>
    /// <param name="solutionGraph">Das Lösungsdiagramm.</param>
    /// <param name="device">Das Gerät, für das das IO-Controller-Gerät abgerufen werden soll.</param>
    /// <param name="isIoDevice">Gibt an, ob das Gerät ein IO-Gerät ist.</param>
    /// <returns>Das erforderliche IO-Controller-Gerät oder null, wenn das Gerät kein IO-Gerät ist oder kein entsprechendes IO-Controller-Gerät gefunden wird.</returns>
    private Device? GetIoControllerMustValue(ISolutionGraph solutionGraph, Device device, bool isIoDevice)
    {
        if (!isIoDevice)
        {
            return null;
        }

        var ioControllers = IoControllerHelper.GetPossibleIoControllers(solutionGraph, ProductService, device);
        var currentIoController = IoControllerHelper.GetCurrentIoController(solutionGraph, ProductService, device);

        // Returns the current controller only while it is still among the possible ones; otherwise
        // null, which clears it.
        return ioControllers.FirstOrDefault((Device controller) => controller == currentIoController);
    }

    /// <summary>
    /// Gibt den aktuellen Wert für "IsIoDevice" für das angegebene Netzwerkinterface zurück.
    /// </summary>
    /// <param name="firstNetworkInterface">Das Netzwerkinterface, dessen Wert für "IsIoDevice" abgerufen werden soll.</param>
    /// <returns>True, wenn das Netzwerkinterface ein IO-Device ist, andernfalls False.</returns>
    private static bool GetIsIoDeviceCurrentValue(NetworkInterface firstNetworkInterface)
    {
        // A device without a Profinet interface counts as not being an IO device.
        if (firstNetworkInterface == null)
        {
            return false;
        }

        var value = firstNetworkInterface.GetKeyValueAsBoolean("IsIoDevice");
        // A missing key is treated the same as false.
        return value.HasValue && value.Value;
    }




    /// <summary>
    /// Gibt die verbundenen Geräte zurück, die verbunden sein müssen.
    /// </summary>
    /// <param name="graph">Der Solution Graph.</param>
    /// <param name="firstNetworkInterface">Das erste Netzwerkinterface.</param>
    /// <param name="device">Das Gerät.</param>
    /// <returns>Eine Sammlung von Tupeln mit den verbundenen Geräten und Netzwerkinterfaces.</returns>
    private IEnumerable<Tuple<Device, NetworkInterface>> GetMustConnectedDevices(
        ISolutionGraph graph,
        NetworkInterface firstNetworkInterface,
        Device device
    ) {
        var networkInterfacesList = new List<NetworkInterface>();
        // The connections are materialised once because they are read twice, once for sources and
        // once for targets.
        var connections = IoControllerHelper.GetConnections(graph, ProductService, device).ToList();


        // Both ends of every connection are collected, so the device's own interface appears as
        // well and is filtered out below; a non-interface end becomes null.
        networkInterfacesList.AddRange(
            connections.Select((Connection connection) => connection.Source as NetworkInterface)
        );

        networkInterfacesList.AddRange(
            connections.Select((Connection connection) => connection.Target as NetworkInterface)
        );

        var networkInterfaces = networkInterfacesList
            .ToList()
            .Where((NetworkInterface networkInterface) => networkInterface != firstNetworkInterface)
            .ToList();

        return networkInterfaces
            .Select(ni =>
                new Tuple<Device, NetworkInterface>(
                    NetworkHelper.GetDeviceForNetworkInterface(graph, ni),
                    ni
                )
            );
    }



    /// <summary>
    /// Setzt den IO-Controller für die angegebenen Geräte zurück.
    /// </summary>
    /// <param name="solutionGraph">Der Solution Graph.</param>
    /// <param name="device1">Das erste Gerät.</param>
    /// <param name="device2">Das zweite Gerät.</param>
    private void ResetIoController(ISolutionGraph solutionGraph, Device device1, Device device2)
    {
        // Only the side whose controller is the other device is cleared; when neither points at
        // the other, the pair is in a state this rule does not expect and it throws.
        var currentIoController1 = IoControllerHelper.GetCurrentIoController(solutionGraph, ProductService, device1);
        var currentIoController2 = IoControllerHelper.GetCurrentIoController(solutionGraph, ProductService, device2);

        if (currentIoController1 == device2)
        {
            IoControllerHelper.SetIoController(solutionGraph, ProductService, device1, null);
        }
        else if (currentIoController2 == device1)
        {
            IoControllerHelper.SetIoController(solutionGraph, ProductService, device2, null);
        }
        else
        {
            throw new IoControllerException("darf nicht vorkommen");
        }
    }

    /// <inheritdoc/>
    public override void Then()
    {
        base.Then();
        ISolutionGraph? graph = FactLocator.ResolveGlobal<ISolutionGraph>();
        if (graph == null)
        {
            throw new RuleException(this, "missing solution graph");
        }


        // Liste mit aktuell bearbeiteten Geraeten, damit pro Geraet nur eine Aktion ausgefuehrt wird.
        var devices = new List<Device>();

        // Only the first result of When is used; it holds every solution graph resolved for this
        // rule.
        var solutionGraphList = GetWhenResultObjects<IEnumerable<ISolutionGraph>>().FirstOrDefault();

        // die Liste muss separiert abgearbeitet werden, da sich sonst die Liste waehrend der Iteration aendert
        List<ISolutionGraph> solutionGraphs = new List<ISolutionGraph>();

        // Copying first matters because ReplaceDeviceSubGraph below changes the facts the resolved
        // sequence is read from.
        if (solutionGraphList != null)
        {
            solutionGraphs.AddRange(solutionGraphList);
        }

        foreach (var solutionGraph in solutionGraphs)
        {
            // Only the first device of each subgraph is checked; subgraphs without a device are
            // skipped.
            var device = solutionGraph.GetIdentifiables<Device>().FirstOrDefault();

            if (device == null)
            {
                continue;
            }

            // A device reached through several subgraphs is processed only once, so it is not
            // replaced twice in one pass.
            if (devices.Contains(device))
            {
                continue;
            }

            devices.Add(device);

            // Changes are applied to the global graph, and then the device's subgraph is replaced
            // so the facts reflect them.
            if (CheckDevice(graph, device))
            {
                RuleHelper.ReplaceDeviceSubGraph(solutionGraph, device, this, graph, FactLocator);
            }
        }

        // The pass fact is inserted even when nothing changed, so rules waiting on this rule can
        // run.
        FactLocator.Insert(new RulePassedFact<CheckIoControllerAutoRule>(), this);
    }

    private bool WasNetworkOrLogicalConnectionRemoved()
    {
        // Each recorded entry is read as the changed object at index 0 and the collection action
        // at index 1.
        return GetRecordedObjects()
            .ToList()
            .Where((objs) => objs.ElementAt(0) is Network || objs.ElementAt(0) is LogicalConnection)
            .ToList()
            .Any((objs) => objs.ElementAt(1) is NotifyCollectionChangedAction action
                && action == NotifyCollectionChangedAction.Remove);
    
        IEnumerable<IEnumerable<object>> GetRecordedObjects()
        {
            var changeTrackingService = FactLocator.ResolveGlobal<IChangeTrackingService>();
            // The cast expects this exact manager type; a different one makes it throw.
            var changeTrackingManager = (ChangeTrackingManager<TransactionContext, IEnumerable<object>>)changeTrackingService.Manager;

            var context = changeTrackingManager.Transaction;

            return context.RecordingStrategy.RecordedObjects;
        }
    }

    /// <inheritdoc/>
    public override bool When()
    {
        base.When();


        // When always returns true so that Then runs and inserts the pass fact even when there are
        // no subgraphs.
        var solutionGraphs = FactLocator.Resolve<ISolutionGraph>(this);

        if (solutionGraphs.Any())
        {
            WhenResults.Add(new RuleConstraint(solutionGraphs, this));
        }

        return true; 
    }
}
