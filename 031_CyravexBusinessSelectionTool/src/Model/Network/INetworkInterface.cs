/*
 * Declares three settable string properties: address, network type and running mode.
 */
namespace Cyravex.Business.SelectionTool.Model.Network
{
    public interface INetworkInterface
    {
        string Address { get; set; }

        string NetworkType { get; set; }

        string RunningMode { get; set; }
    }
}
