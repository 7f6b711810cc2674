/*
 * Routes a connection whose two endpoints are both nested inside top-level devices. If the ports
 * are 10 px or more apart horizontally, the path runs through a bottom base line between them.
 * Otherwise a short detour on the left through one element line is enough.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using System.Windows;
using System.Windows.Controls;
using Desktop.DQ.UI.WiringEditor.Connections.BaseLines;
using Desktop.DQ.UI.WiringEditor.Connections.ElementLines;

namespace Desktop.DQ.UI.WiringEditor.Connections.PolylineDetermination.Strategies;

public sealed class NestedStrategy : IPolylineStrategy
{
    private readonly UIEndpoint _source;
    private readonly UIEndpoint _target;
    private readonly BaseLineManager _baseLineManager;

    public NestedStrategy(UIEndpoint source, UIEndpoint target, BaseLineManager baseLineManager)
    {
        _source = source;
        _target = target;
        _baseLineManager = baseLineManager;
    }

    public IList<Point> DeterminePoints()
    {
        if (UIEndpointHelper.ArePortsInLineVertically(_source.Port, _target.Port) == false)
        {
            return DetermineWithBaseLine();
        }

        return DetermineWithoutBaseLine();
    }

    private IList<Point> DetermineWithBaseLine()
    {
        var leftEndpoint = UIEndpointHelper.GetLeftSideUIEndpointBasedOnPort(_source, _target);
        var rightEndpoint = UIEndpointHelper.GetRightSideUIEndpointBasedOnPort(_source, _target);
        // Terminal modules dock on their left edge; every other nested endpoint docks on its
        // bottom edge.
        var sourceDockingPoint = leftEndpoint.EndpointType.IsTerminalModule() ? leftEndpoint.GetDockingPoint(Dock.Left) : leftEndpoint.GetDockingPoint(Dock.Bottom);
        var targetDockingPoint = rightEndpoint.EndpointType.IsTerminalModule() ? rightEndpoint.GetDockingPoint(Dock.Left) : rightEndpoint.GetDockingPoint(Dock.Bottom);
        
        var baseLinePoint1X = sourceDockingPoint.X;
        var baseLinePoint2X = targetDockingPoint.X;
        // The list grows from the left endpoint to the right one: docking point, optional element
        // line, base line points, optional element line, then docking point.
        var bottomLine = new List<Point>(6) { sourceDockingPoint };
        
        if (leftEndpoint.EndpointType.IsTerminalModule())
        {
            var elementLine = new Point(leftEndpoint.GetElementLine(ElementLineSelectionMode.Auto), sourceDockingPoint.Y);
            baseLinePoint1X = elementLine.X;
            bottomLine.Add(elementLine);
        }
        
        // The base line is created only after both X values are known, so the element line of a
        // right-hand terminal module replaces its docking X.
        if (rightEndpoint.EndpointType.IsTerminalModule())
        {
            var elementLine = new Point(rightEndpoint.GetElementLine(ElementLineSelectionMode.Auto), targetDockingPoint.Y);
            baseLinePoint2X = elementLine.X;
            var baseLine = _baseLineManager.CreateBottomBaseLineSegment(baseLinePoint1X, baseLinePoint2X);
            bottomLine.AddRange(baseLine.GetPoints());
            bottomLine.Add(elementLine);
        }
        else
        {
            var baseLine = _baseLineManager.CreateBottomBaseLineSegment(baseLinePoint1X, baseLinePoint2X);
            bottomLine.AddRange(baseLine.GetPoints());
        }

        bottomLine.Add(targetDockingPoint);
        return bottomLine;
    }

    private IList<Point> DetermineWithoutBaseLine()
    {
        // If the source is a terminal module it becomes the left endpoint; otherwise the target
        // does. The path bends at that endpoint's Inner element line and runs straight to the
        // other endpoint's left docking point.
        var leftEndpoint = _source.EndpointType.IsTerminalModule() ? _source : _target;
        var rightEndpoint = leftEndpoint == _source ? _target : _source;
        var leftDockingPoint = leftEndpoint.GetDockingPoint(Dock.Left);
        var rightDockingPoint = rightEndpoint.GetDockingPoint(Dock.Left);
        var leftElementLine = new Point(leftEndpoint.GetElementLine(ElementLineSelectionMode.Inner), leftDockingPoint.Y);
        var baseLine = new Point(leftElementLine.X, rightDockingPoint.Y);
        return [leftDockingPoint, leftElementLine, baseLine, rightDockingPoint];
    }
}
