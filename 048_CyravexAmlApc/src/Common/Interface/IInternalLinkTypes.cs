/*
 * Names the type strings for node, subnet, interface, IO system and port.
 */
namespace Cyravex.Aml.Apc.Common.Interface;

public interface IInternalLinkTypes
{
    string Node { get; }
    string Subnet { get; }
    string Interface { get; }
    string IoSystem { get; }
    string Port { get; }
}
