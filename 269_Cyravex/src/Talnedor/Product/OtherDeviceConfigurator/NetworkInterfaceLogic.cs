/*
 * Answers questions about network interfaces for the device configurator and builds new ones. It
 * decides whether an interface's master chooser should show and whether its type may still change,
 * reads and writes its "CanBeMaster" flag, and lists the known network and plug types. New
 * interfaces and ports get the lowest free numeric name, and new interfaces the lowest free
 * position, among siblings found in the solution graph. Each instance reads only the graph and
 * product service it was built with and keeps no other state.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator;

public class NetworkInterfaceLogic
{
    private readonly ISolutionGraph _solutionGraph;
    private readonly IProductService _productService;
    /// <summary>
    /// Numbering starts at position 0 and at name 1; the name is kept as an int so it can be
    /// counted up and then turned into a string.
    /// </summary>
    private const int FirstNetworkInterfacePosition = 0;
    private const int FirstNetworkInterfaceName = 1;

    public NetworkInterfaceLogic(IProductService productService, ISolutionGraph solutionGraph)
    {
        _productService = productService;
        _solutionGraph = solutionGraph;
    }

    /// <summary>
    /// Non-Profinet interfaces always show the chooser. A Profinet interface shows it only when
    /// IoControllerHelper reports it as the device's first Profinet interface, so a second Profinet
    /// interface returns false and ChangeNetworkInterfaceTypeCommand clears its CanBeMaster flag.
    /// </summary>
    internal bool IsCanBeMasterChooserVisible(NetworkInterface networkInterface, Device device)
    {
        var firstProfinetNetworkInterface =
                IoControllerHelper.GetFirstProfinetNetworkInterface(_solutionGraph, _productService, device);

        return networkInterface.NetworkType != "Profinet" || networkInterface == firstProfinetNetworkInterface;
    }

    /// <summary>
    /// True only while the interface is on no network and none of its ports has a connector; an
    /// interface with no ports passes the port check, since All on an empty sequence is true.
    /// </summary>
    internal bool CanChooseType(NetworkInterface networkInterface)
    {
        var network = NetworkHelper.GetNetwork(_solutionGraph, networkInterface);

        var ports = NetworkHelper.GetPorts(_solutionGraph, networkInterface);

        return network == null && ports.All(port => port.Connector == null);
    }

    internal bool CanBeMaster(NetworkInterface networkInterface)
    {
        return networkInterface.GetKeyValueAsBool("CanBeMaster");
    }

    internal void SetCanBeMaster(NetworkInterface networkInterface, bool canBeMaster)
    {
        networkInterface.SetProperty("CanBeMaster", canBeMaster);
    }

    /// <summary>
    /// CreateNetworkInterface filters the article's existing interfaces by this list, so interfaces
    /// of any other type reserve no names or positions.
    /// </summary>
    public static IEnumerable<string> AvailableNetworkTypes()
    {
        return new[] { "Ethernet", "Profinet", "Profibus", "AsInterface" };
    }

    /// <summary>
    /// Ethernet and Profinet share one list; AsInterface and any unknown type get an empty list,
    /// matching ChangeNetworkInterfaceTypeCommand, which removes all ports when switching to
    /// AsInterface.
    /// </summary>
    public static IEnumerable<string> GetPossiblePortTypes(string networkType)
    {
        switch(networkType)
        {
            case "Ethernet":
            case "Profinet":
                return new List<string>
                       {
                               "PlugType_IE_RJ45",
                               "PlugType_IE_M12FCPRO",
                               "PlugType_IE_LC_Port",
                               "PlugType_IE_RJ45PRO",
                               "PlugType_IE_SC_RJ_POF",
                               "PlugType_IE_SC_RJ_POF_PRO"
                       };
            case "Profibus":
                return new List<string>
                       {
                               "PlugType_PB_RS485",
                               "PlugType_PB_M12",
                               "PlugType_PB_BFOC",
                               "PlugType_PB_BFOC_PL",
                               "PlugType_PB_ECO",
                               "PlugType_PB_SIMPL"
                       };
            default:
                return new List<string>();
        }
    }

    /// <summary>
    /// Without the article found by GetOtherDeviceArticle, the interface is named "1" at position 0
    /// without looking at siblings. Otherwise, with existing names "1" and "3" and positions 0 and
    /// 1, the new one is named "2" at position 2.
    /// </summary>
    public NetworkInterface CreateNetworkInterface(string networkType, Device device)
    {
        var networkName = (FirstNetworkInterfaceName).ToString();
        var position = FirstNetworkInterfacePosition;
        var otherDeviceArticle = GetOtherDeviceArticle(device);

        if (null == otherDeviceArticle) return SolutionFactory.CreateNetworkInterface(networkName, networkType, position);

        var networkInterfaces = otherDeviceArticle.GetNetworkInterfacesDirect(_solutionGraph)
            .Where(n => AvailableNetworkTypes().Contains(n.NetworkType))
            .ToList();

        networkName = GetNewNetworkInterfaceName(networkInterfaces);

        position = GetNewNetworkInterfacePosition(networkInterfaces);

        return SolutionFactory.CreateNetworkInterface(networkName, networkType, position);
    }

    public Article? GetOtherDeviceArticle(Device device)
    {
        return device.GetArticlesUnpluggedWithOrderOnly<Article>(_solutionGraph,false)
                     .Where(article => article.Mlfb == "TST_0000028")
                     .FirstOrDefault();
    }

    /// <summary>
    /// Counts up from 1 until the string is not already a port name: no ports gives "1", and ports
    /// "1" and "2" give "3". Names compare as exact strings, so a port named "01" does not block
    /// "1".
    /// </summary>
    public string GetNewPortName(NetworkInterface networkInterface)
    {
        string newPortName;
        var ports = NetworkHelper.GetPorts(_solutionGraph, networkInterface).ToList();
        var portName = 1;

        do
        {
            newPortName = (portName).ToString();
            portName++;
        } while (ports.Any(ni => ni.Name == newPortName));

        return newPortName;
    }

    private static string GetNewNetworkInterfaceName(IReadOnlyCollection<NetworkInterface> networkInterfaces)
    {
        string newNetworkInterfaceName;
        var networkInterfaceName = FirstNetworkInterfaceName;

        do
        {
            newNetworkInterfaceName = (networkInterfaceName).ToString();
            networkInterfaceName++;
        } while (networkInterfaces.Any(networkInterface => networkInterface.Name == newNetworkInterfaceName));

        return newNetworkInterfaceName;
    }

    /// <summary>
    /// Gaps are reused: existing positions 0 and 2 give 1, not 3.
    /// </summary>
    private static int GetNewNetworkInterfacePosition(IReadOnlyCollection<NetworkInterface> networkInterfaces)
    {
        //max is the amount of networkinterfaces (all of them have unique positions)
        //we want a new networkinterface at the end, so with default Position++ the index out of range exception would occur
        var position = FirstNetworkInterfacePosition;

        while (networkInterfaces.Any(networkInterface => networkInterface.PositionInArticle == position))
        {
            position++;
        }

        return position;
    }
}
