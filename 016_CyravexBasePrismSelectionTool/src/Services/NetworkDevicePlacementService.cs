/*
 * Works out where devices and their networks go in a networking image. FindFreeDevicePositions
 * sorts each device by whether it has network-compatible articles and whether it is already
 * placed. Existing placements are kept, placements of devices with no compatible article are
 * cleared and their area freed, and unplaced compatible devices are laid out below the occupied
 * areas. New devices with group info are arranged as a group tree by PlacementServiceHelper, and
 * the rest are fitted one by one into free space. For Image19, each affected network then gets a Y
 * position below its connected devices, while FindYPositionForNewLogicalNetwork separately
 * computes the Y for a new logical or 24 V network.
 */
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Prism.SelectionTool.Helper.PlacementService;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Rect = System.Windows.Rect;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public class NetworkDevicePlacementService : INetworkDevicePlacementService
{
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;

    public NetworkDevicePlacementService(ISolutionGraph solutionGraph, IProductService productService)
    {
        _solutionGraph = solutionGraph;
        _productService = productService;
    }

    /// <summary>
    /// Keeps only devices that NetworkingGroupHelper returns placement info for, then builds the
    /// tree rooted at group 0; devices without info are left for the ungrouped pass.
    /// </summary>
    private static Group BuildGroup(IEnumerable<Device> devices)
    {
        List<PlaceableDevice> image19Devices = [];
        foreach (Device device in devices)
        {
            var placementIinfo = NetworkingGroupHelper.GetPlacementInfo(device);

            if (placementIinfo != null)
            {
                image19Devices.Add(new PlaceableDevice(device, placementIinfo));
            }
        }

        return GetGroupRecursive(image19Devices, 0);
    }

    /// <summary>
    /// Returns one tuple per input device holding kept, cleared or newly computed data; new
    /// placements are appended after all the others, so output order can differ from input order.
    /// </summary>
    public IEnumerable<Tuple<Device, NetworkPlacementData>> FindFreeDevicePositions(IEnumerable<Device> devices,
        IEnumerable<string> supportedNetworkTypes, Func<Device, NetworkPlacement?> networkPlacementSelector,
        ImageTypes imageType)
    {
        var supportedNetworkTypesList = supportedNetworkTypes.ToList();

        var allPlacementDataWithConnections = new List<Tuple<Device, NetworkPlacementData>>();
        
        var notConfiguratedDevicesList = new List<Device>(); 

        //calculate free spaces in the current tetworking image
        var occupiedAreas = NetworkConfiguratorPlacementHelper.GetAllOccupiedAreas(_solutionGraph,
        networkPlacementSelector, imageType);

        foreach (Device device in devices)
        {
            //Devices should have no placement data, if they are not network configurated. But some devices had wrong data.
            //That is why this checks the network configuration and not placement data(56224).

            //Hacky fix to get overlapping x and y elements from networks. real fix is in PlacementService, but it should
            //not top the current network layout that much to not break it.
            var supportedNetworksCount = GetNetworkCompatibleArticles(device, supportedNetworkTypesList, imageType).Count();
            // The caller's selector decides which of the device's placements is read and judged
            // here.
            var placement = networkPlacementSelector(device);
            var placed = placement.IsPlaced;

            var placementData = new NetworkPlacementData(placement.Placement,
                placement.Visibility, placement.X, placement.Y);
            
            // Compatible but unplaced devices are deferred so they are laid out together after the
            // loop, once occupiedAreas reflects every removal.
            if (supportedNetworksCount > 0 && !placed)
            {
                notConfiguratedDevicesList.Add(device);
                continue;
            }

            // No compatible article remains but the device is still placed: its rectangle leaves
            // occupiedAreas so new devices may use that space, and it is reported as unplaced and
            // hidden at 0,0.
            if (supportedNetworksCount == 0 && placed)
            {
                occupiedAreas.Remove(device);
                placementData = new NetworkPlacementData(false, false, 0, 0);
            }
            
            // Placed compatible devices and unplaced incompatible ones keep their current data
            // unchanged.
            allPlacementDataWithConnections.Add(new Tuple<Device, NetworkPlacementData>(device, placementData));
        }

        if (notConfiguratedDevicesList.Any())
        {
            IEnumerable<Tuple<Device, NetworkPlacementData>> newConnectedDevicePlacementData = PlaceAllNewDevices(notConfiguratedDevicesList, occupiedAreas.Values.ToList(), imageType,
                supportedNetworkTypesList);
            
            allPlacementDataWithConnections.AddRange(newConnectedDevicePlacementData);
        }

        return allPlacementDataWithConnections;
    }

    public double FindYPositionForNewLogicalNetwork(ISolutionGraph graph,
        IEnumerable<NetworkInterface> networkInterfaces)
    {
        var networkInterfaceList = networkInterfaces.ToList();
        // A single Dc24Volt interface switches the whole set to the 24 V placement properties;
        // otherwise the logical network properties are read.
        var isDc24Volt = networkInterfaceList.Any(ni => ni.NetworkType == "Dc24Volt");

        return GetNetworkPosition(graph, networkInterfaceList, isDc24Volt
            ? d => d?.Dc24VoltProperties
            : d => d?.LogicalNetworkProperties);
    }

    private static double GetNetworkPosition(ISolutionGraph graph, List<NetworkInterface> networkInterfaces,
        Func<Device, NetworkPlacement?> placementSelector)
    {
        // PositionCalculator supplies per-device X and Y values read through the selector, and the
        // layout helper combines them into the network's Y.
        var positionCalculator = new PositionCalculator(graph, networkInterfaces, placementSelector);
        return NetworkLayoutCalculationHelper.FindNetworkYPosition(graph, networkInterfaces,
            positionCalculator.GetXPosition, positionCalculator.GetYPosition);
    }

    private static double? GetDevicePosition(IEnumerable<Tuple<Device, NetworkPlacementData>> placementData,
        Device device)
    {
        // Returns null when the device has no entry, and the caller filters such values out.
        var placement = placementData.FirstOrDefault(tuple => tuple.Item1 == device);
        return placement?.Item2.Y;
    }

    private static IEnumerable<Device> GetDevicesRecursive(Group group)
    {
        List<Device> devices = [];
        devices.AddRange(group.Devices.Select(device => device.Device));

        foreach (var subgroup in group.SubGroups)
        {
            devices.AddRange(GetDevicesRecursive(subgroup));
        }

        return devices;
    }

    /// <summary>
    /// Collects devices whose Group equals groupNumber, ordered by DeviceSort, then recurses into
    /// each distinct group whose ParentGroup is groupNumber, in ascending order. Example: infos
    /// (Group 0), (Group 2, Parent 0), (Group 1, Parent 0) and (Group 3, Parent 2) give the group 0
    /// devices at the root, subgroups 1 and 2, and group 3 under 2. Groups not reachable from 0 are
    /// absent from the tree.
    /// </summary>
    private static Group GetGroupRecursive(List<PlaceableDevice> sourceList, int groupNumber)
    {
        var result = new Group();

        var assignedDevices = sourceList.Where(tuple => tuple.GroupInfo.Group == groupNumber)
            .OrderBy(tuple => tuple.GroupInfo.DeviceSort);

        result.Devices.AddRange(assignedDevices);

        var subGroups = sourceList.Where(tuple =>
                tuple.GroupInfo.ParentGroup == groupNumber && tuple.GroupInfo.Group != groupNumber)
            .Select(tuple => tuple.GroupInfo.Group)
            .Distinct()
            .OrderBy(subGroup => subGroup);

        foreach (var subGroup in subGroups)
        {
            result.SubGroups.Add(GetGroupRecursive(sourceList, subGroup));
        }

        return result;
    }

    private IEnumerable<Article> GetNetworkCompatibleArticles(Device device, IEnumerable<string> networkTypes,
        ImageTypes imagetype)
    {
        var compatibleArticles = SolutionProductHelper.GetNetworkCompatibleArticles(_solutionGraph, device,
            _productService, networkTypes, false);

        // For Image18, an article counts only if at least one of its network interfaces has a
        // port.
        if (imagetype == ImageTypes.Image18)
        {
            return compatibleArticles.Where(HasPorts);
        }

        return compatibleArticles;
    }

    /// <summary>
    /// Takes the distinct known Y values of the network's connected devices, sorted ascending, uses
    /// the second smallest when there are two or more and the smallest otherwise, and adds a fixed
    /// 189.5. Example: Ys 50, 200 and 200 become 50 and 200, so the result is 200 + 189.5 = 389.5.
    /// </summary>
    private double
        GetNetworkPosition(Network network, List<Tuple<Device, NetworkPlacementData>> placementData)
    {
        var posY = NetworkHelper.GetConnectedDevices(_solutionGraph, network)
            .Select(device => GetDevicePosition(placementData, device)).Where(y => y.HasValue)
            .Distinct().OrderBy(y => y).ToList();

        var index = 0;

        if (posY.Count > 1)
        {
            index = 1;
        }

        return posY[index].GetValueOrDefault() + 100d + 40d + 29.5 + 20d;
    }

    private static IEnumerable<Device> GetNotGroupedDevices(IEnumerable<Device> devices, Group group)
    {
        // Anything missing from the flattened tree, including devices BuildGroup dropped and
        // groups unreachable from 0, is placed individually.
        var groupedDevices = GetDevicesRecursive(group);
        return devices.Where(device => !groupedDevices.Contains(device));
    }

    private bool HasPorts(Article article)
    {
        return article.GetNetworkInterfaces(_solutionGraph).Any(networkInterface =>
            NetworkHelper.GetPorts(_solutionGraph, networkInterface).Any());
    }

    private IEnumerable<Tuple<Device, NetworkPlacementData>> PlaceAllNewDevices(IEnumerable<Device> allNewDevices,
        List<Rect> occupiedAreas, ImageTypes imageType, IEnumerable<string> supportedNetworkTypes)
    {
        var placementData = new List<Tuple<Device, NetworkPlacementData>>();

        // The existing list is reused when it already is an IList, so the input is materialised
        // once for BuildGroup, GetNotGroupedDevices and PlaceNetworks.
        var allNewDevicesList = allNewDevices is IList<Device> deviceList ? deviceList : allNewDevices.ToList();
        var devicesWithGroups = BuildGroup(allNewDevicesList);

        double startY = 10;
        if (devicesWithGroups.Devices.Any() || devicesWithGroups.SubGroups.Any())
        {
            // New content starts at the largest Bottom among the occupied areas but never above
            // 10; with no areas, DefaultIfEmpty yields 0 and 10 is kept.
            startY = Math.Max(startY, occupiedAreas.Select(item => item.Bottom).DefaultIfEmpty(0).Max());
            
            // The group is placed from x 10 below the existing content and is given no existing
            // areas, so its own layout starts from an empty list.
            var groupPlacementInfo = new PlacementInfo
            {
                GroupToPlace = devicesWithGroups,
                CurrentX = 10,
                CurrentY = startY,
                ImageType = imageType,
                OccupiedAreas = [],
                PlacementData = [],
            };
            
            groupPlacementInfo = PlacementServiceHelper.PlaceGroup(groupPlacementInfo);

            placementData.AddRange(groupPlacementInfo.PlacementData);

            //This is a workaround. The proper solution would be to lay out the image the as a flow chart etc.
            //When placing devices it should be taken in account that the images items are ordered by how far to the right they are placed.
            //when placing groups (which are logically 2 items, each group and the device groups) later groups do not get the proper x offset compared
            //to the earlier groups.
            startY = groupPlacementInfo.OccupiedAreas.Select(item => item.Bottom).Max();
        }

        foreach (Device device in GetNotGroupedDevices(allNewDevicesList, devicesWithGroups))
        {
            var deviceSize = NetworkConfiguratorPlacementHelper.GetDeviceSize(device, _solutionGraph, imageType);
            // The search starts at (10, startY) against the existing areas plus the rectangles
            // added in earlier iterations, because each result is added right after.
            var position = PlacementServiceHelper.FindFreePositionForRect(occupiedAreas, deviceSize, new Point(10, startY), imageType);
            var newData = new NetworkPlacementData(true, true, position.X, position.Y);

            occupiedAreas.Add(new Rect(position, deviceSize));
            placementData.Add(new Tuple<Device, NetworkPlacementData>(device, newData));
        }

        // Network Y positions are computed only for Image19.
        if (imageType == ImageTypes.Image19)
        {
            PlaceNetworks(allNewDevicesList, placementData, supportedNetworkTypes);
        }

        return placementData;
    }

    private void PlaceNetworks(IEnumerable<Device> devices, List<Tuple<Device, NetworkPlacementData>> placementData,
        IEnumerable<string> supportedNetworkTypes)
    {
        // Distinct ensures that a network shared by several new devices is positioned only once.
        var devicesNetworks = devices.SelectMany(device => device.GetNetworks(_solutionGraph, supportedNetworkTypes))
            .Distinct().ToList();
        var asInterface = devicesNetworks.Where(network => network.NetworkType == "AsInterface");
        var otherNetworks = devicesNetworks.Where(network => network.NetworkType != "AsInterface");

        var networkingPositions = new List<double>();


        // Other networks take positions first; AsInterface networks share the same list, so they
        // move off any Y already taken.
        PlaceNetworks(otherNetworks, networkingPositions, placementData);
        PlaceNetworks(asInterface, networkingPositions, placementData);
    }

    private void PlaceNetworks(IEnumerable<Network> networks, List<double> networkingPositions,
        List<Tuple<Device, NetworkPlacementData>> placementData)
    {
        foreach (Network network in networks)
        {
            var position = GetNetworkPosition(network, placementData);

            // Steps down by 20 until the Y is unused. Example: with 389.5 and 409.5 already taken,
            // a network computed at 389.5 ends at 429.5.
            while (networkingPositions.Contains(position))
                position += 20d;

            // The position is written straight onto the network object rather than returned in
            // placementData.
            network.NetworkingPositionY = position;

            networkingPositions.Add(position);
        }
    }
}
