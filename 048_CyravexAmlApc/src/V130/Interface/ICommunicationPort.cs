namespace Cyravex.Aml.Apc.V130.Interface;

/// <summary>
/// A port with this version's device item members.
/// </summary>
public interface ICommunicationPort : V100.Interface.ICommunicationPort, IDeviceItem
{
}
