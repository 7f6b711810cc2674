using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Helper.PlacementService;

/// <summary>
/// Information about a device to place in the network layout together with identifiers
/// which network interfaces/ports are connected.
/// </summary>
internal class PlaceableDevice
{
    /// <summary>
    /// Pairs a device with the group info from NetworkingGroupHelper used during placement.
    /// </summary>
    public PlaceableDevice(Device device, NetworkingGroupHelper.DevicePlacementInfo groupInfo)
    {
        Device = device;
        GroupInfo = groupInfo;
    }

    public Device Device { get; }

    public NetworkingGroupHelper.DevicePlacementInfo GroupInfo { get; }
}
