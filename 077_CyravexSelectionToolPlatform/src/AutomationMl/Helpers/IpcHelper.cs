// IPC network helpers of the AutomationML exchange (written from the V100-V140 IPC converters that call them).
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Platform.AutomationMl.Helpers;

public static class IpcHelper
{
    private static readonly string[] IpcNetworkTypes = { NetworkTypes.Profinet, NetworkTypes.Ethernet, NetworkTypes.Profibus };

    /// <summary>
    /// The network type that an IPC order number or type identifier names (Profinet before Ethernet
    /// before Profibus), or null when it names none.
    /// </summary>
    public static string? GetNetworkType(string? mlfb) =>
        string.IsNullOrEmpty(mlfb)
            ? null
            : IpcNetworkTypes.FirstOrDefault(type => mlfb.Contains(type, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// The network type that an IPC's interfaces give it: the first of Profinet, Ethernet, Profibus
    /// that one of them has, or null.
    /// </summary>
    public static string? GetIpcNetworkFlag(IEnumerable<NetworkInterface> networkInterfaces)
    {
        var types = networkInterfaces.Select(networkInterface => networkInterface.NetworkType).ToList();
        return IpcNetworkTypes.FirstOrDefault(types.Contains);
    }
}
