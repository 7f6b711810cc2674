/*
 * Derives canvas coordinates for network elements from device placements supplied by a selector
 * function. The constructor resolves the distinct devices behind the given interfaces and records
 * the horizontal span they cover, inset by 20 on each side, defaulting to 0 when there are none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.Helper.PlacementService;

internal class PositionCalculator
{
    private readonly double _maxXForNewNetwork;
    private readonly double _minXForNewNetwork;
    private readonly ISolutionGraph _solutionGraph;

    /// <summary>
    /// Supplies each device's placement; every position query goes through it, so the calculator
    /// holds no placements of its own.
    /// </summary>
    private readonly Func<Device, NetworkPlacement>
        _placementSelector;

    private readonly IList<NetworkInterface> _networkInterfaces;

    public PositionCalculator(ISolutionGraph solutionGraph, IEnumerable<NetworkInterface> networkInterfaces,
        Func<Device, NetworkPlacement> placementSelector)
    {
        _solutionGraph = solutionGraph;
        _networkInterfaces = networkInterfaces.ToList();
        _placementSelector = placementSelector;
        List<Device> devices = _networkInterfaces
            .Select(solutionGraph.GetDevice)
            .Distinct().ToList();

        _minXForNewNetwork = GetMinDevicePostionLeft(devices);
        _maxXForNewNetwork = GetMaxDevicePositionRight(devices);
    }

    private double GetLeftPosition(Device d)
    {
        // Left edge inset by 20; a null device counts as x 0, giving 20.
        return (d != null ? _placementSelector(d).X.GetValueOrDefault() : 0.0) + 20.0;
    }

    private double GetMaxDevicePositionRight(IEnumerable<Device> devices)
    {
        return devices.Select(GetRightPosition).DefaultIfEmpty(0.0).Max();
    }

    private double GetMinDevicePostionLeft(IEnumerable<Device> devices)
    {
        return devices.Select(GetLeftPosition).DefaultIfEmpty(0.0).Min();
    }

    private double GetRightPosition(Device d)
    {
        double x = (d != null ? _placementSelector(d).X.GetValueOrDefault() : 0.0);
        double width = (d != null ? _placementSelector(d).Width.GetValueOrDefault() : 0.0);
        // Right edge inset by 20: X 100 and width 300 give 380, while the left inset gives 120.
        return x + width - 20.0;
    }

    /// <summary>
    /// The horizontal middle of the device that the element (a device, a network interface or a port) belongs to; 0
    /// when it has none.
    /// </summary>
    public double GetXPosition(GraphElement graphElement)
    {
        var device = graphElement switch
        {
            Device d => d,
            NetworkInterface networkInterface => _solutionGraph.GetDevice(networkInterface),
            Port port => _solutionGraph.GetDeviceForPort(port),
            _ => null
        };
        var placement = device != null ? _placementSelector(device) : null;
        // X 100 and width 300 give 250; a missing X or width counts as 0.
        return placement == null ? 0.0 : placement.X.GetValueOrDefault() + placement.Width.GetValueOrDefault() / 2;
    }

    public double GetYPosition(GraphElement graphElement)
    {
        // Only a Device is passed on as itself; any other element reaches the selector as null,
        // and a missing placement or Y yields 0.
        return _placementSelector(graphElement as Device)?.Y ?? 0.0;
    }
}
