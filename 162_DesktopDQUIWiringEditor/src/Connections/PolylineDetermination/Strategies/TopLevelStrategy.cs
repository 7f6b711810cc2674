/*
 * Routes a connection between two top-level endpoints, ordered left and right by port position.
 * Adjacent devices are joined directly, from the right edge of the left device to the left edge of
 * the right device. All other pairs leave from the left side of both ports and meet on a top base
 * line.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Desktop.DQ.UI.WiringEditor.Connections.BaseLines;
using Desktop.DQ.UI.WiringEditor.Connections.ElementLines;
using Desktop.DQ.UI.WiringEditor.Enums;

namespace Desktop.DQ.UI.WiringEditor.Connections.PolylineDetermination.Strategies;

public sealed class TopLevelStrategy : IPolylineStrategy
{
    private readonly UIEndpoint _left;
    private readonly UIEndpoint _right;
    private readonly BaseLineManager _baseLineManager;

    public TopLevelStrategy(UIEndpoint source, UIEndpoint target, BaseLineManager baseLineManager)
    {
        _left = UIEndpointHelper.GetLeftSideUIEndpointBasedOnPort(source, target);
        _right = UIEndpointHelper.GetRightSideUIEndpointBasedOnPort(source, target);
        _baseLineManager = baseLineManager;
    }

    public IList<Point> DeterminePoints()
    {
        // Any relation other than Adjacent or NotAdjacent, such as GroupedTogether for ports on
        // the same device, throws NotSupportedException.
        var endpointRelation = UIEndpointHelper.GetUIEndpointRelation(_left, _right);
        return endpointRelation switch
        {
            UIEndpointRelation.Adjacent => DetermineForAdjacent(),
            UIEndpointRelation.NotAdjacent => DetermineForNotAdjacent(),
            _ => throw new NotSupportedException($"Endpoint relation type: {endpointRelation} is not supported")
        };
    }

    private IList<Point> DetermineForAdjacent()
    {
        var leftDockingPoint = _left.GetDockingPoint(Dock.Right);
        var rightDockingPoint = _right.GetDockingPoint(Dock.Left);

        // Tops within 10 px count as level, which gives a single straight segment.
        if (UIEndpointHelper.ArePortsInLineHorizontally(_left.Port, _right.Port))
        {
            return [leftDockingPoint, rightDockingPoint];
        }

        // Otherwise the wire jogs vertically at the outermost element line of the right device, 32
        // px left of that device.
        var elementLine = new Point(_right.GetElementLine(ElementLineSelectionMode.Outermost), leftDockingPoint.Y);
        var elementLine2 = new Point(elementLine.X, rightDockingPoint.Y);
        return [leftDockingPoint, elementLine, elementLine2, rightDockingPoint];
    }

    private IList<Point> DetermineForNotAdjacent()
    {
        var leftDockingPoint = _left.GetDockingPoint(Dock.Left);
        var rightDockingPoint = _right.GetDockingPoint(Dock.Left);

        var leftElementLine = new Point(_left.GetElementLine(ElementLineSelectionMode.Auto), leftDockingPoint.Y);
        var rightElementLine = new Point(_right.GetElementLine(ElementLineSelectionMode.Auto), rightDockingPoint.Y);
        // Both element lines use Auto, so each sits 4 px per remaining port position left of its
        // device. The top base line is then built between those two X values.
        var baseLine = _baseLineManager.CreateTopBaseLineSegment(leftElementLine.X, rightElementLine.X);

        var baseLinePoint1 = new Point(baseLine.X1, baseLine.Y);
        var baseLinePoint2 = new Point(baseLine.X2, baseLine.Y);
        return [leftDockingPoint, leftElementLine, baseLinePoint1, baseLinePoint2, rightElementLine, rightDockingPoint];
    }
}
