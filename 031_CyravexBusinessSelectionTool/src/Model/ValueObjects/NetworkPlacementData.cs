/*
 * Holds a nullable placement flag, visibility and X/Y position with no container or key prefix
 * behind them. The debugger display shows the placement flag and coordinates.
 */
using System.Diagnostics;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    [DebuggerDisplay("Placement={Placement}, X={X}, Y={Y}")]
    public class NetworkPlacementData
    {
        public bool? Placement  { get; set; }
        public bool? Visibility { get; set; }
        public double? X        { get; set; }
        public double? Y        { get; set; }

        public NetworkPlacementData(bool? placement, bool? visibility, double? x, double? y)
        {
            Placement  = placement;
            Visibility = visibility;
            X          = x;
            Y          = y;
        }
    }
}
