/*
 * Bundles the three visual controls that identify one end of a connection: the device, the port
 * container inside it and the port. It supplies geometry for routing: docking points just outside
 * the port container, and whether the port lies left or right of the centre of its top-level
 * device.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Extensions;
using Desktop.DQ.UI.WiringEditor.Controls;
using Desktop.DQ.UI.WiringEditor.Enums;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DQ.UI.WiringEditor.Connections;

[DebuggerDisplay("Id: {EndpointDevice.Id} Port: {Port.Port}")]
public sealed class UIEndpoint
{
    public EndpointDeviceControl EndpointDevice { get; }

    public PortContainerControl PortContainer { get; }

    public PortControl Port { get; }

    /// <summary>
    /// With no device, these properties fall back to the enum value 0.
    /// </summary>
    public EndpointDevice EndpointType => EndpointDevice?.EndpointType ?? 0;

    public DriveCliqEncoderType EncoderType => EndpointDevice?.EncoderType ?? 0;

    public bool IsTopLevel
    {
        get
        {
            var endpointDevice = EndpointDevice;

            if (endpointDevice is null)
            {
                return false;
            }

            return endpointDevice.Visualization == Frontend.Commons.Enums.Visualization.TopLevel;
        }
    }

    public bool IsNested => !IsTopLevel;

    public UIEndpoint(EndpointDeviceControl endpointDevice, PortContainerControl portContainer, PortControl port)
    {
        EndpointDevice = endpointDevice;
        PortContainer = portContainer;
        Port = port;
    }

    /// <summary>
    /// Walks up the visual tree from the port. Returns null if the port is null or has no enclosing
    /// container or device.
    /// </summary>
    public static UIEndpoint? CreateFromPort(PortControl port)
    {
        var portContainer = port?.FindVisualParent<PortContainerControl>();
        if (portContainer is null)
        {
            return null;
        }

        var endpointDevice = portContainer.FindVisualParent<EndpointDeviceControl>();
        if (endpointDevice is null)
        {
            return null;
        }

        return new UIEndpoint(endpointDevice, portContainer, port);
    }

    public Point GetDockingPoint(Dock dock)
    {
        // Docking points sit 1.5 px outside the container edge, aligned with the centre of the
        // port.
        return dock switch
        {
            Dock.Left => new Point(PortContainer.Left - 1.5, Port.Center.Y),
            Dock.Right => new Point(PortContainer.Right + 1.5, Port.Center.Y),
            Dock.Bottom => new Point(Port.Center.X, PortContainer.Bottom + 1.5),
            _ => throw new NotSupportedException($"Docking point {dock} is not supported.")
        };
    }

    public bool IsPortOnLeftSide()
    {
        var center = GetCenter();
        return Port.Left <= center.X;
    }

    /// <summary>
    /// This check uses Right &gt; centre, while the left-side check uses Left &lt;= centre, so a
    /// port that straddles the centre counts as both.
    /// </summary>
    public bool IsPortOnRightSide()
    {
        var center = GetCenter();
        return Port.Right > center.X;
    }

    private Point GetCenter()
    {
        var topLevelDevice = UIEndpointHelper.GetTopLevelDevice(this);
        var x = topLevelDevice.Left + (topLevelDevice.ActualWidth / 2);
        var y = topLevelDevice.Top + (topLevelDevice.ActualHeight / 2);
        return new Point(x, y);
    }
}
