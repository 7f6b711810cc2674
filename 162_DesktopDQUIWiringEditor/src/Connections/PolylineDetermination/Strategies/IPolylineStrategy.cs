/*
 * Strategy contract whose single method returns the points of a polyline.
 */
using System.Collections.Generic;
using System.Windows;

namespace Desktop.DQ.UI.WiringEditor.Connections.PolylineDetermination.Strategies
{
    public interface IPolylineStrategy
    {
        IList<Point> DeterminePoints();
    }
}
