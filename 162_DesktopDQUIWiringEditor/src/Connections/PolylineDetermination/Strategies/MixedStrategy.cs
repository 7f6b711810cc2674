/*
 * Routes a connection between one top-level endpoint and one nested endpoint. DeterminePoints
 * first decides whether a horizontal bottom base line is needed, then builds the point list from
 * the top-level port to the nested port. Without a base line, the wire leaves the top-level port,
 * runs along its element line and goes straight into the nested port from the left. With a base
 * line, it drops to the base line, crosses it, and reaches the nested port from below, or from the
 * left through the element line of a terminal module.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Desktop.DQ.UI.WiringEditor.Connections.BaseLines;
using Desktop.DQ.UI.WiringEditor.Connections.ElementLines;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DQ.UI.WiringEditor.Connections.PolylineDetermination.Strategies;

public sealed class MixedStrategy : IPolylineStrategy
{
    private readonly UIEndpoint _topLevel;
    private readonly UIEndpoint _nested;
    private readonly BaseLineManager _baseLineManager;

    public MixedStrategy(UIEndpoint source, UIEndpoint target, BaseLineManager baseLineManager)
    {
        // The factory builds this strategy only for the Mixed combination, so exactly one endpoint
        // is top-level. Since IsNested is !IsTopLevel, the two fields refer to different
        // endpoints.
        _topLevel = source.IsTopLevel ? source : target;
        _nested = source.IsNested ? source : target;
        _baseLineManager = baseLineManager;
    }

    public IList<Point> DeterminePoints()
    {
        if (IsBaseLineNeeded())
        {
            return DetermineWithBaseLine();
        }

        return DetermineWithoutBaseLine();
    }

    private IList<Point> DetermineWithBaseLine()
    {
        if (_nested.EndpointType.IsTerminalModule())
        {
            return DetermineToTerminalModuleWithBaseLine();
        }

        var topDockingPoint = _topLevel.GetDockingPoint(Dock.Left);
        var nestedDockingPoint = _nested.GetDockingPoint(Dock.Bottom);
        var topElementLine = new Point(_topLevel.GetElementLine(ElementLineSelectionMode.Auto), topDockingPoint.Y);
        // CreateBottomBaseLineSegment receives its two X values ordered by device position, with
        // the value of the left-hand device first.
        var baseLine = _topLevel.EndpointDevice.Left <= _nested.EndpointDevice.Left
            ? _baseLineManager.CreateBottomBaseLineSegment(topElementLine.X, nestedDockingPoint.X)
            : _baseLineManager.CreateBottomBaseLineSegment(nestedDockingPoint.X, topElementLine.X);

        var baseLinePoint1 = new Point(topElementLine.X, baseLine.Y);
        var baseLinePoint2 = new Point(nestedDockingPoint.X, baseLine.Y);
        // Order: out of the top port, along its element line, along the base line, then up into
        // the bottom edge of the nested port.
        return [topDockingPoint, topElementLine, baseLinePoint1, baseLinePoint2, nestedDockingPoint];
    }

    private IList<Point> DetermineToTerminalModuleWithBaseLine()
    {
        var topDockingPoint = _topLevel.GetDockingPoint(Dock.Left);
        // Terminal modules are entered from the left, so the path passes through their own element
        // line instead of docking at the bottom.
        var nestedDockingPoint = _nested.GetDockingPoint(Dock.Left);
        var topElementLine = new Point(_topLevel.GetElementLine(ElementLineSelectionMode.Auto), topDockingPoint.Y);
        var nestedElementLine = new Point(_nested.GetElementLine(ElementLineSelectionMode.Auto), nestedDockingPoint.Y);
        var baseLine = _topLevel.EndpointDevice.Left <= _nested.EndpointDevice.Left
            ? _baseLineManager.CreateBottomBaseLineSegment(topElementLine.X, nestedElementLine.X)
            : _baseLineManager.CreateBottomBaseLineSegment(nestedElementLine.X, topElementLine.X);

        var baseLinePoint1 = new Point(topElementLine.X, baseLine.Y);
        var baseLinePoint2 = new Point(nestedElementLine.X, baseLine.Y);
        return [topDockingPoint, topElementLine, baseLinePoint1, baseLinePoint2, nestedElementLine, nestedDockingPoint];
    }

    private IList<Point> DetermineWithoutBaseLine()
    {
        var topDockingPoint = _topLevel.GetDockingPoint(Dock.Left);
        var nestedDockingPoint = _nested.GetDockingPoint(Dock.Left);
        var topElementLine = new Point(_topLevel.GetElementLine(ElementLineSelectionMode.Auto), topDockingPoint.Y);
        var baseLinePoint = new Point(topElementLine.X, nestedDockingPoint.Y);
        return [topDockingPoint, topElementLine, baseLinePoint, nestedDockingPoint];
    }

    /// <summary>
    /// No base line is drawn only when both endpoints share a top-level device and the nested one
    /// is a VSM, a master-axis motor encoder or terminal module, or a spindle-axis motor encoder in
    /// a Combi device. Every other case, including endpoints on different top-level devices, needs
    /// one.
    /// </summary>
    private bool IsBaseLineNeeded()
    {
        if (UIEndpointHelper.AreGroupedTogether(_topLevel, _nested))
        {
            return (_nested.EndpointType.IsVsm()
                || IsMotorEncoderOfMasterAxis()
                || IsTerminalModuleOfMasterAxis()
                || IsMotorEncoderOfSpindleAxis()) == false;
        }

        return true;
    }

    private bool IsMotorEncoderOfMasterAxis()
    {
        return _nested.EncoderType == DriveCliqEncoderType.MotorEncoder 
            && _topLevel.EndpointDevice.EndpointType.IsMotorModuleOrFrequencyConverter()
            && _nested.IsOnSlaveAxis() == false;
    }

    private bool IsTerminalModuleOfMasterAxis()
    {
        return _nested.EndpointType.IsTerminalModule()
            && _topLevel.EndpointDevice.EndpointType.IsMotorModuleOrFrequencyConverter()
            && _nested.IsOnSlaveAxis() == false;
    }

    private bool IsMotorEncoderOfSpindleAxis()
    {
        return _nested.EncoderType == DriveCliqEncoderType.MotorEncoder
            && _topLevel.EndpointDevice.TypeOfConstruction.IsCombi()
            && _nested.IsOnCombiInternalAxis(CombiSlotType.Spindle);
    }
}
