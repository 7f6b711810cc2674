/*
 * Builds and reads IO-Link links between a master module and its slave devices in the solution
 * graph. A master-slave link is a connection of type IoLinkDevice whose IoLinkPortNumber property
 * holds the port. CreateMasterSlaveIoLinkConnection writes that link, GetAvailablePortNumber picks
 * a free port from 0 to 3 among the master's outgoing links, and GetIoLinkDevicePortNumber and
 * GetIoLinkPortFromConnection read the port back, returning -1 on any miss. GetIoLinkSlaves
 * follows the same links to the devices and takes one module from each. The remaining methods
 * build device labels and attach network interfaces to a master network.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Text;

namespace Cyravex.Business.SelectionTool.Specific.IoLink;

public static class IoLinkCommandAndRuleHelper
{
    private const string ShortMlfb = "3RA6";
    private const string IoLinkForeignDeviceName = "IoLinkForeignDeviceName";
    private const string Separator = " / ";

    public const string IoLinkDeviceNamePort = "IoLinkDeviceNamePort";

    /// <summary>
    /// Fills the localized port-name format with the address, then appends a short product tag
    /// after " / ". An empty mlfb gives only the formatted name, and a foreign product gets the
    /// foreign-device text as its tag.
    /// </summary>
    public static string CreateProperDeviceName(string mlfb, int address, IProductService productService, ITextProvider<string> textAppComponent)
    {
        var stationModuleName = textAppComponent.GetText(IoLinkDeviceNamePort);

        if (string.IsNullOrEmpty(mlfb))
        {
            return string.Format(stationModuleName, address);
        }

        if (productService.IsMemberOfArticleGroup(mlfb, "ForeignProduct"))
        {
            return string.Format(stationModuleName, address) + Separator + textAppComponent.GetText(IoLinkForeignDeviceName);
        }

        // Mlfbs starting with 3RA6 are cut to those four characters, shorter than the seven used
        // below.
        if (mlfb.StartsWith(ShortMlfb))
        {
            return string.Format(stationModuleName, address) + Separator + mlfb[..4];
        }

        // Mlfbs of up to seven characters are used whole, and longer ones are cut to their first
        // seven characters.
        return mlfb.Length > 7 ? string.Format(stationModuleName, address) + Separator + mlfb[..7] : string.Format(stationModuleName, address) + Separator + mlfb;
    }

    /// <summary>
    /// Erhalte einen noch nicht besetzten Port bzw. die Portnummer des Siriusmoduls .
    /// </summary>
    /// <param name="connectionSource"></param>
    /// <param name="solutionGraph"></param>
    /// <returns>null wenn kein Port gefunden wird.</returns>
    public static string? GetAvailablePortNumber(Module connectionSource, ISolutionGraph solutionGraph)
    {
        var connections = Model.Helper.ConnectionHelper.GetDirectOutgoingConnections(solutionGraph, connectionSource, conn => conn.ConnectionType == "IoLinkDevice");

        // Links without a port property are skipped. The rest are turned into invariant-culture
        // strings, so both a stored int 2 and a string "2" match port "2".
        var allConnPortNumbers = connections.Select(conn => conn.GetProperty("IoLinkPortNumber")).Where(item => item is not null);

        var allConnPortsNumberString = allConnPortNumbers.Select(p => Convert.ToString(p, CultureInfo.InvariantCulture));

        // Except keeps the order of the first sequence, so the lowest free port wins; when all
        // four ports are taken, FirstOrDefault returns null.
        var result = new string[] { "0", "1", "2", "3" }.Except(allConnPortsNumberString).FirstOrDefault();

        return result;
    }

    /// <summary>
    /// Den Port des Siriusmoduls erhalten an dem die Device angeschlossen ist.
    /// </summary>
    /// <param name="device">Die Device.</param>
    /// <param name="solutionGraph">Das SolutionGraph.</param>
    /// <returns>Portnummer, bei Fehlschlag -1.</returns>
    public static int GetIoLinkDevicePortNumber(Device device, ISolutionGraph solutionGraph)
    {
        var connections = Model.Helper.ConnectionHelper.GetDirectIncomingConnections(solutionGraph, device).ToList();
        if (!connections.Any())
        {
            return -1;
        }

        // If several IoLinkDevice links come in, only the first one is read.
        var connection = connections.FirstOrDefault(item => item.ConnectionType == "IoLinkDevice");
        if (connection == null)
        {
            return -1;
        }

        return GetIoLinkPortFromConnection(connection);
    }

    public static int GetIoLinkPortFromConnection(Connection conn)
    {
        // The return value of TryGetValue is not checked; a null value returns -1. A value such as
        // "3" or 3 parses to 3, and anything that cannot be parsed gives -1.
        conn.TryGetValue("IoLinkPortNumber", out var propertyValue);
        if (propertyValue == null)
        {
            return -1;
        }

        return int.TryParse(propertyValue.ToString(), out var result) ? result : -1;
    }

    public static IEnumerable<Article> GetIoLinkSlaves(ISolutionGraph solutionGraph, Article ioLinkMaster)
    {
        ArgumentNullException.ThrowIfNull(solutionGraph);
        ArgumentNullException.ThrowIfNull(ioLinkMaster);

        // Follows the master's IoLinkDevice links to their targets and drops any target that is
        // not a Device. From each device it takes at most its first module. The query is lazy and
        // runs only when enumerated.
        var result = Model.Helper.ConnectionHelper.GetConnections(solutionGraph, ioLinkMaster, false, connection => connection.ConnectionType == "IoLinkDevice")
            .Select(conn => conn.Target)
            .OfType<Device>()
            .SelectMany(d => GetModulesInSlots(d, solutionGraph).Take(1));
        return result;
    }

    private static IEnumerable<Module> GetModulesInSlots(Device device, ISolutionGraph solutionGraph)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(solutionGraph);

        var racks = device.GetArticlesUnplugged<Rack>(solutionGraph).ToList();
        if (!racks.Any())
        {
            // Keine Steckplätze im Gerät, also z.B. ES200T oder ähnliche.
            // Also die Module direkt anschließen.
            var modules = solutionGraph.GetModules(device).Where(module => module.GetNetworkInterfaces(solutionGraph).Any(net => net.NetworkType == "IoLink")).ToList();
            return modules;
        }

        // When racks exist, only the first rack is used; its slots are mapped to their plugged
        // modules, and empty slots are dropped.
        var result = racks.FirstOrDefault()!
            .GetSlots(solutionGraph)
            .Select(item => item.PluggedModule(solutionGraph))
            .Where(module => module != null);
        return result!;
    }

    /// <summary>
    /// Does nothing when the article has no IoLink interface. A given slotPosition becomes the
    /// interface address, and slaves get the IoLinkDevice running mode. In both branches the
    /// interface is then connected to masterNetwork.
    /// </summary>
    public static void ConnectArticleToMasterNetwork(Article article, bool isSlave, ISolutionGraph solutionGraph, Model.Network.Network masterNetwork, string? slotPosition = null)
    {
        var networkInterface = article.GetNetworkInterfaces(solutionGraph).FirstOrDefault(networkInterface => networkInterface.NetworkType == "IoLink");
        if (networkInterface == null)
        {
            return;
        }

        if (slotPosition != null)
        {
            networkInterface.Address = slotPosition;
            if (isSlave)
            {
                networkInterface.RunningMode = "IoLinkDevice";
            }

            NetworkHelper.Connect(solutionGraph, networkInterface, masterNetwork);
        }
        else
        {
            if (isSlave)
            {
                networkInterface.RunningMode = "IoLinkDevice";
            }

            NetworkHelper.Connect(solutionGraph, networkInterface, masterNetwork);
        }
    }

    /// <summary>
    /// The link runs from the master module to the slave device. This matches how
    /// GetAvailablePortNumber and GetIoLinkSlaves read the master's outgoing links and how
    /// GetIoLinkDevicePortNumber reads the device's incoming ones.
    /// </summary>
    public static void CreateMasterSlaveIoLinkConnection(Module ioLinkMasterArticle, string ioLinkPort, Device ioLinkSlaveDevice, ISolutionGraph solutionGraph)
    {
        var masterSlaveConnection = SolutionFactory.CreateConnection();
        masterSlaveConnection.ConnectionType = "IoLinkDevice";
        // The port is stored as a string, which GetIoLinkPortFromConnection parses back into an
        // int.
        masterSlaveConnection.AddProperty("IoLinkPortNumber", ioLinkPort);

        Model.Helper.ConnectionHelper.Add(solutionGraph, masterSlaveConnection, ioLinkMasterArticle, ioLinkSlaveDevice);
    }
}
