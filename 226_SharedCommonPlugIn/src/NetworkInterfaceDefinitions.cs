/*
 * Two shared 24 V DC interface definitions at index 0 without ports, differing only in name.
 */
using System;
using Cyravex.Plugin;

namespace Shared.Common.PlugIn;

public static class NetworkInterfaceDefinitions
{
  public static readonly NetworkInterfaceDefinition Dc24Volt = new NetworkInterfaceDefinition("1L+", 0, NetworkInterfaceType.Dc24Volt, Array.Empty<NetworkPortDefinition>());
  public static readonly NetworkInterfaceDefinition CsmDc24Volt = new NetworkInterfaceDefinition("Csm", 0, NetworkInterfaceType.Dc24Volt, Array.Empty<NetworkPortDefinition>());
}
