/*
 * Draws a connection attached at one end only, as a horizontal stub from the port's left docking
 * point to the outermost element line, 32 px left of its device.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Desktop.DQ.UI.WiringEditor.Connections.ElementLines;

namespace Desktop.DQ.UI.WiringEditor.Connections.PolylineDetermination.Strategies;

public sealed class NotTerminatedStrategy : IPolylineStrategy
{
    private readonly UIEndpoint _source;

    public NotTerminatedStrategy(UIEndpoint source)
    {
        _source = source;
    }

    public IList<Point> DeterminePoints()
    {
        var dockingPoint = _source.GetDockingPoint(Dock.Left);
        var elementLine = new Point(_source.GetElementLine(ElementLineSelectionMode.Outermost), dockingPoint.Y);
        return [dockingPoint, elementLine];
    }
}
