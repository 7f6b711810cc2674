/*
 * A model node with device number, IP protocol selection, network address, subnet mask and type.
 */
namespace Cyravex.Aml.Apc.Common.Interface;

public interface INode : IModelBase
{
    string? DeviceNumber { get; set; }
    string? IpProtocolSelection { get; set; }
    string? NetworkAddress { get; set; }
    string? SubnetMask { get; set; }
    string? Type { get; set; }
}
