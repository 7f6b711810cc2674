/*
 * Computes the X coordinate of the vertical element line that a connection runs along beside an
 * endpoint's device, as an extension on UIEndpoint that the polyline strategies call.
 * GetElementLine dispatches on the device type. Terminal modules and hubs get special placement
 * only in Inner mode and otherwise fall back to GetDefault. Every result is measured leftward from
 * a device's or container's Left, so each line sits to the left of the hardware it serves.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;
using Desktop.Common.UI.Extensions;

namespace Desktop.DQ.UI.WiringEditor.Connections.ElementLines;

public static class ElementLineManager
{
    public static double GetElementLine(this UIEndpoint uiEndpoint, ElementLineSelectionMode mode)
    {
        ArgumentNullException.ThrowIfNull(uiEndpoint, nameof(uiEndpoint));
        var deviceType = uiEndpoint.EndpointType.GetDeviceType();
        return deviceType switch
        {
            EndpointDeviceType.TerminalModule => GetForTerminalModule(uiEndpoint, mode),
            EndpointDeviceType.Hub => GetForHub(uiEndpoint, mode),
            _ => GetDefault(uiEndpoint, mode)
        };
    }

    /// <summary>
    /// Nested terminal modules in Inner mode take one of two paths. On a slave axis the line sits 1
    /// px inside the separator area: port 0 at its left edge, every other port at its right edge.
    /// Otherwise it sits 20 px further left than the port-based offset, measured from the top-level
    /// device.
    /// </summary>
    private static double GetForTerminalModule(UIEndpoint uiEndpoint, ElementLineSelectionMode mode)
    {
        if (mode == ElementLineSelectionMode.Inner && uiEndpoint.IsNested)
        {
            var topControl = uiEndpoint.GetTopLevelDevice();
            if (uiEndpoint.IsOnSlaveAxis())
            {
                var midCosLayer = topControl.FindVisualChild<System.Windows.FrameworkElement>(x => x.Name == "AxisSeparatorArea");
                var startPoint = topControl.Left + midCosLayer.TranslatePoint(new System.Windows.Point(0, 0), topControl).X;
                var endPoint = startPoint + midCosLayer.ActualWidth;
                return uiEndpoint.Port.Index == 0 ? startPoint + 1 : endPoint - 1;
            }

            double portBasedOffset = CalcPortBasedOffset(uiEndpoint);
            portBasedOffset += 20;
            return topControl.Left - portBasedOffset;
        }

        return GetDefault(uiEndpoint, mode);
    }

    private static double GetForHub(UIEndpoint uiEndpoint, ElementLineSelectionMode mode)
    {
        if (mode == ElementLineSelectionMode.Inner && uiEndpoint.IsPortOnRightSide())
        {
            double portBasedOffset = CalcPortBasedOffset(uiEndpoint);
            return uiEndpoint.PortContainer.Left - portBasedOffset;
        }

        return GetDefault(uiEndpoint, mode);
    }

    private static double GetDefault(UIEndpoint uiEndpoint, ElementLineSelectionMode mode)
    {
        // Example with 3 ports, port index 0 and device Left 100: Auto gives 100 - 12 = 88, Inner
        // gives 100 - 16 = 84, and Outermost always gives 100 - 32 = 68.
        double offset = mode == ElementLineSelectionMode.Outermost ? CalcOutermostOffset() : CalcPortBasedOffset(uiEndpoint);
        if (mode == ElementLineSelectionMode.Inner)
        {
            offset += 4;
        }

        return uiEndpoint.EndpointDevice.Left - offset;
    }

    private static double CalcPortBasedOffset(UIEndpoint uiEndpoint)
    {
        // Lower port indexes get larger offsets, so their lines lie further left and lines for
        // neighbouring ports stay 4 px apart; the last port (index Count - 1) gets 4.
        return 4 * (uiEndpoint.PortContainer.PortsSource.Count - uiEndpoint.Port.Index);
    }

    private static double CalcOutermostOffset()
    {
        return 32;
    }
}
