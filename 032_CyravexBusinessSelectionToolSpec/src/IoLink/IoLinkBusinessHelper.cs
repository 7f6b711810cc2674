using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.IoLink;

/// <summary>
/// Contains helper methods for ioLink masters, communication modules and readers.
/// </summary>
public static class IoLinkBusinessHelper
{
    /// <summary>
    /// The default number of ioLink ports.
    /// </summary>
    private const int DefaultIoLinkListCount = 4;

    /// <summary>
    /// Creates the device port tuple with the given connection. The device with the port should be on the other side of the connection.
    /// </summary>
    /// <param name="conn">The connection.</param>
    /// <returns>An instance of the tuple of the device and port, or null, if some errors are occured.</returns>
    public static System.Tuple<Device, int> CreateDevicePort(Connection conn)
    {
        // The return value of TryGetValue is ignored; a missing key leaves port null, which is
        // handled below.
        conn.TryGetValue("IoLinkPortNumber", out object port);

        if (port == null)
            return null;

        // The port is parsed from its string form, so both numeric and text values are accepted;
        // anything else yields null.
        if (!int.TryParse(port.ToString(), out int portNumber))
            return null;

        // Target is cast with "as", so the tuple may hold a null device when the target is not a
        // Device.
        return new System.Tuple<Device, int>(conn.Target as Device, portNumber);
    }

    /// <summary>
    /// Gets the address space of the given mlfb.
    /// </summary>
    /// <param name="productService">The product service</param>
    /// <param name="mlfb">The mlfb to get the address space for.</param>
    /// <returns>The address space of the given mlfb, or the default value.</returns>
    public static ValueWithUnit GetAddressSpace(IProductService productService, string mlfb)
    {
        // Non-reader articles and readers without the "AdressSpace" property count as 1 bit, so
        // every connected article uses at least some address space.
        if (!IsReader(productService, mlfb))
            return 1.As(Unit.Bit);

        // The property key is spelled "AdressSpace" and must match the product data as written.
        var addressSpace = productService.GetArticlePropertyValue(mlfb, "AdressSpace");

        if (!addressSpace.IsNull)
            return addressSpace;

        return 1.As(Unit.Bit);
    }

    /// <summary>
    /// Gets the available address space for the master article.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="masterArticle">The master.</param>
    /// <param name="otherConnectedMlfbs">The other connected mlfbs, if the master is used in a multi master scenario, else null.</param>
    /// <returns>Returns the address space.</returns>
    public static ValueWithUnit GetAvailableAddressSpace(IProductService productService, Article masterArticle, IEnumerable<string> otherConnectedMlfbs)
    {
        var maxAddressSpace = productService.GetArticlePropertyValue(masterArticle.Mlfb, "IoLinkAddressSpaceMax");
        // DefaultIfEmpty makes the sum 0 bit when no other mlfbs are given or the argument is
        // null, so the full maximum is returned.
        var usedAddressSpace = (otherConnectedMlfbs ?? Enumerable.Empty<string>()).Select(mlfb => GetAddressSpace(productService, mlfb)).DefaultIfEmpty(0.As(Unit.Bit)).Sum();

        // The result may be negative when the connected articles need more than the master
        // provides.
        return maxAddressSpace - usedAddressSpace;
    }

    /// <summary>
    /// Gets the current master position in rack.
    /// </summary>
    /// <param name="rack">The rack in which the master is located.</param>
    /// <param name="master">The master article.</param>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="productService">The product service.</param>
    /// <returns>Returns the position of the master in the rack.</returns>
    public static int GetCurrentMasterPositionInRack(Rack rack, Article master, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Counts the IoLink masters before the given one in plugging order, so the result is
        // 1-based. If the master is not among them, TakeWhile runs to the end and the result is
        // the master count plus one, e.g. three masters and no match gives 4.
        var index = rack.GetPluggedModules(solutionGraph)
            .Where(module => productService.IsMemberOfArticleGroup(module.Mlfb, "IoLinkMaster"))
            .ToList()
            .TakeWhile(masterModule => master != masterModule)
            .Count();

        return index + 1;
    }

    /// <summary>
    /// A helper method to get a Device by a given port from a list of pairs (devices, port). The pair (device, port) contains information
    /// about the port where the port the given device is connected.
    /// </summary>
    /// <param name="port">The given port.</param>
    /// <param name="devicesPorts">A list of pairs (device, port).</param>
    /// <returns>Returns a pair of device and port, or null, if no device for given port exists.</returns>
    public static Tuple<Device, int> GetDevicePort(int port, IEnumerable<Tuple<Device, int>> devicesPorts)
    {
        if (devicesPorts == null)
            return null;

        // Only the first pair with a matching port is returned; later duplicates are ignored.
        // Returns null when none matches.
        return devicesPorts.FirstOrDefault(item => item.Item2 == port);
    }

    /// <summary>
    /// Gets the max count of readers for the given communication module.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="graph">The solution graph.</param>
    /// <param name="communicationModule">The communcation module.</param>
    /// <returns>Returns the max count of reader.</returns>
    public static int GetMaxReadersCount(IProductService productService, ISolutionGraph graph, Article communicationModule)
    {
        var loopIncomingOwned = Model.Helper.ConnectionHelper.GetDirectIncomingConnections(graph, communicationModule, (conn) => conn.ConnectionType == "IdentCommunication");

        var maxReader = productService.GetArticlePropertyValue(communicationModule.Mlfb, "MaxReaderCount");

        // A single RF600 reader on any IdentCommunication connection switches the whole module to
        // the RF600 limit, even if other readers are present.
        if (loopIncomingOwned.Any(connection => IsReaderRf600(productService, graph, (Device)connection.Source)))
        {
            var maxReaderRf600 = productService.GetArticlePropertyValue(communicationModule.Mlfb, "MaxReaderCountRf600");

            // A missing property falls back to 1 reader rather than 0.
            return maxReaderRf600.IsNull ? 1 : maxReaderRf600.AsInt();
        }

        return maxReader.IsNull ? 1 : maxReader.AsInt();
    }

    /// <summary>
    /// The devices connected to the IO-Link master through its IO-Link device connections.
    /// </summary>
    public static IEnumerable<IIdentifiable<string>> GetConnectedIoLinkArticle(ISolutionGraph graph, Article masterArticle)
    {
        return Model.Helper.ConnectionHelper.GetConnections(graph, masterArticle, false, (c) => c.ConnectionType == "IoLinkDevice").Select(c => c.Target);
    }

    /// <summary>
    /// Gets the connected readers.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="graph">The solution graph.</param>
    /// <param name="communicationModule">The communication module.</param>
    /// <returns>Returns the connected readers.</returns>
    public static IEnumerable<Connection> GetConnectedReaders(IProductService productService, ISolutionGraph graph, Article communicationModule)
    {
        // The cast to Device throws if an IdentCommunication connection has a source that is not a
        // Device.
        return Model.Helper.ConnectionHelper.GetDirectIncomingConnections(graph, communicationModule, (conn) => conn.ConnectionType == "IdentCommunication").Where(connection => IsReader(productService, graph, (Device)connection.Source));
    }

    /// <summary>
    /// Returns a list of IoLink masters which are plugged into rack.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <returns>Returns a list of IoLink masters which are plugged into rack.</returns>
    public static List<Module> GetModulesInSlots(Device device, ISolutionGraph solutionGraph)
    {
        var racks = device.GetArticlesUnplugged<Rack>(solutionGraph).ToList();

        // Without a rack, modules are taken directly from the device and only those with an IoLink
        // network interface are kept.
        if (!racks.Any())
            return solutionGraph
                .GetModules(device)
                .Where(module => module.GetNetworkInterfaces(solutionGraph).Any(net => net.NetworkType == "IoLink"))
                .ToList();

        // Only the first rack is used. The list holds one entry per slot, including whatever
        // PluggedModule returns for empty slots.
        return racks.FirstOrDefault().GetSlots(solutionGraph).Select(item => item.PluggedModule(solutionGraph)).ToList();
    }

    /// <summary>
    /// Gets the available address space for the installed ioLink master with pluged reader.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="graph">The solution graph.</param>
    /// <param name="masterArticle">The master.</param>
    /// <returns>Returns the available address space.</returns>
    public static ValueWithUnit GetAvailableAddressSpace(IProductService productService, ISolutionGraph graph, Article masterArticle)
    {
        // Find all readers that are connected to the master.
        var loopIncomingOwned = Model.Helper.ConnectionHelper.GetDirectIncomingConnections(graph, masterArticle, (c) => c.ConnectionType == "IdentCommunication");
        // Connections are followed in both directions: IdentCommunication from their source side,
        // IoLinkDevice to their target side.
        var connectedDevices = Model.Helper.ConnectionHelper.GetConnections(graph, masterArticle, false, (c) => c.ConnectionType == "IoLinkDevice");
        // Union removes a device reached through both connection types, so its modules are not
        // counted twice.
        var allDevices = loopIncomingOwned.Select(c => c.Source).Union(connectedDevices.Select(c => c.Target)).OfType<Device>();

        // merge the IoLinkDevice and the IdentCommunication connections and find all plugged modules.
        var modules = allDevices.SelectMany(d => GetModulesForAddressSpace(productService, graph, d)).ToList();
        var maxAddressSpace = productService.GetArticlePropertyValue(masterArticle.Mlfb, "IoLinkAddressSpaceMax");
        // DefaultIfEmpty keeps the sum at 0 bit when no modules are found.
        var usedAddressSpace = modules.Select(m => GetAddressSpace(productService, m.Mlfb)).DefaultIfEmpty(0.As(Unit.Bit)).Sum();

        return maxAddressSpace - usedAddressSpace;
    }

    /// <summary>
    /// Gets the modules for address space calculation.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="graph">The graph.</param>
    /// <param name="device">The device.</param>
    /// <returns>Returns the modules for address space calculation.</returns>
    private static IEnumerable<Article> GetModulesForAddressSpace(IProductService productService, ISolutionGraph graph, Device device)
    {
        // Get the readers.
        var reader = device.GetArticlesAllWithOrderOnly<Article>(graph).FirstOrDefault(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Reader"));

        // A device with a reader counts only that first reader; its rack modules are then not
        // counted.
        if (reader != null)
            return reader.Yield();

        return device.GetArticlesPluggedInRacks<Module>(graph);
    }

    /// <summary>
    /// Gets the port count for the given master.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="masterMlfb">The master mlfb.</param>
    /// <returns>Returns the port count.</returns>
    public static int GetPortCount(IProductService productService, string masterMlfb)
    {
        // Masters without "IoLinkListCount" are assumed to have 4 ports.
        return productService.GetArticlePropertyValue(masterMlfb, "IoLinkListCount").DefaultIfNull(DefaultIoLinkListCount.As(Unit.Number)).AsInt();
    }

    /// <summary>
    /// Gets the possible slot count.
    /// </summary>
    /// <param name="mlfb">The mlfb.</param>
    /// <param name="productService">The product service.</param>
    /// <returns>Returns the possible slot count.</returns>
    public static int GetPossibleSlotCount(string mlfb, IProductService productService)
    {
        var additionalCount = productService.GetArticlePropertyValue(mlfb, "IoLinkAdditionalPortCount");

        // This checks for a null reference, not IsNull, so a value that reports IsNull still
        // reaches AsInt.
        if (null == additionalCount)
            return 1;

        // The base slot plus the additional ports, e.g. 3 additional ports give 4 slots.
        return additionalCount.AsInt() + 1;
    }

    /// <summary>
    /// Check the given mlfb, if the corresponding article is reader.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="mlfb">The mlfb.</param>
    /// <returns>Returns true, if the corresponding article is a reader, else false.</returns>
    public static bool IsReader(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "Reader");
    }

    /// <summary>
    /// Returns if the device is a reader or not.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="graph">The solution graph.</param>
    /// <param name="device">The device to check.</param>
    /// <returns>True if the device is a reader, otherwise false.</returns>
    private static bool IsReader(IProductService productService, ISolutionGraph graph, Device device)
    {
        return device.GetArticlesAllWithOrderOnly<Article>(graph).Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Reader"));
    }

    /// <summary>
    /// Returns if the device is a reader RF600 or not.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="graph">The solution graph.</param>
    /// <param name="device">The device to check.</param>
    /// <returns>True if the device is a reader RF600, otherwise false.</returns>
    private static bool IsReaderRf600(IProductService productService, ISolutionGraph graph, Device device)
    {
        // This uses unplugged articles, while the general reader check uses all articles, so an
        // RF600 reader article that is plugged is not detected here.
        return device.GetArticlesUnpluggedWithOrderOnly<Article>(graph).Any(article => IsReaderRf600(productService, article.Mlfb));
    }

    /// <summary>
    /// Check the given mlfb, if the corresponding article is reader RF600.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="mlfb">The mlfb.</param>
    /// <returns>Returns true, if the corresponding article is a reader RF600, else false.</returns>
    private static bool IsReaderRf600(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "ReaderRf600");
    }
}
