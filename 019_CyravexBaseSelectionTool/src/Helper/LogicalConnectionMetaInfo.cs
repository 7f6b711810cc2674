/*
 * Value type that pairs a network and a network interface with a vertical position, and gives
 * debuggers a one-line summary.
 */
using System.Diagnostics;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Base.SelectionTool.Helper;

[DebuggerDisplay("NetworkInterface={NetworkInterface}, Network={Network}, XPosition={XPosition}, YPosition={YPosition}")]
public struct LogicalConnectionMetaInfo
{
    public Network Network { get; set; }
    public NetworkInterface NetworkInterface { get; set; }
    public double YPosition { get; set; }
}
