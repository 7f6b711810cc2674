/*
 * Static helpers that compare UIEndpoints for the routing strategies. They tell how two endpoints
 * relate, whether they are top-level or nested, which one is on the left or right, and whether
 * ports line up. They also find the top-level device and axis a nested endpoint belongs to.
 * Several are extensions on UIEndpoint and walk the WPF visual tree.
 */
using System;
using Desktop.Common.UI.Extensions;
using Desktop.DQ.UI.WiringEditor.Controls;
using Desktop.DQ.UI.WiringEditor.Enums;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DQ.UI.WiringEditor.Connections;

public static class UIEndpointHelper
{
    public static UIEndpointRelation GetUIEndpointRelation(UIEndpoint uiEndpoint1, UIEndpoint uiEndpoint2)
    {
        if (AreGroupedTogether(uiEndpoint1, uiEndpoint2))
        {
            return UIEndpointRelation.GroupedTogether;
        }

        // Devices whose Index differs by exactly 1 (say 3 and 4) are adjacent unless the left one
        // is a hub with its port on its left side, or the right one is a hub with its port on its
        // right side. Those ports face away from each other, so the pair counts as NotAdjacent.
        if (Math.Abs(uiEndpoint1.EndpointDevice.Index - uiEndpoint2.EndpointDevice.Index) == 1)
        {
            var leftEndpoint = uiEndpoint1.EndpointDevice.Index < uiEndpoint2.EndpointDevice.Index ? uiEndpoint1 : uiEndpoint2;
            var rightEndpoint = leftEndpoint == uiEndpoint1 ? uiEndpoint2 : uiEndpoint1;
            var hasHubConnection = leftEndpoint.EndpointType.IsHub() && leftEndpoint.IsPortOnLeftSide()
                || rightEndpoint.EndpointType.IsHub() && rightEndpoint.IsPortOnRightSide();

            if (hasHubConnection == false)
            {
                return UIEndpointRelation.Adjacent;
            }
        }

        return UIEndpointRelation.NotAdjacent;
    }

    public static UIEndpointCombination GetUIEndpointCombination(UIEndpoint uiEndpoint1, UIEndpoint uiEndpoint2)
    {
        if (uiEndpoint1.IsTopLevel && uiEndpoint2.IsTopLevel)
        {
            return UIEndpointCombination.TopLevel;
        }

        if (uiEndpoint1.IsNested && uiEndpoint2.IsNested)
        {
            return UIEndpointCombination.Nested;
        }

        return UIEndpointCombination.Mixed;
    }

    public static UIEndpoint GetLeftSideUIEndpointBasedOnPort(UIEndpoint uiEndpoint1, UIEndpoint uiEndpoint2)
    {
        // On equal Left, the first argument is taken as the left one.
        // GetRightSideUIEndpointBasedOnPort returns the other argument, so for distinct arguments
        // the two calls never pick the same object.
        return uiEndpoint1.Port.Left <= uiEndpoint2.Port.Left ? uiEndpoint1 : uiEndpoint2;
    }

    public static UIEndpoint GetRightSideUIEndpointBasedOnPort(UIEndpoint uiEndpoint1, UIEndpoint uiEndpoint2)
    {
        var leftEndpoint = GetLeftSideUIEndpointBasedOnPort(uiEndpoint1, uiEndpoint2);
        return leftEndpoint == uiEndpoint1 ? uiEndpoint2 : uiEndpoint1;
    }

    public static bool ArePortsInLineVertically(WiringEditorControlBase port1, WiringEditorControlBase port2)
    {
        // The 10 px tolerance is strict: Left values 100 and 109 match, but 100 and 110 do not.
        return Math.Abs(port1.Left - port2.Left) < 10;
    }

    public static bool ArePortsInLineHorizontally(WiringEditorControlBase port1, WiringEditorControlBase port2)
    {
        return Math.Abs(port1.Top - port2.Top) < 10;
    }

    public static bool AreGroupedTogether(UIEndpoint uiEndpoint1, UIEndpoint uiEndpoint2)
    {
        return GetTopLevelDevice(uiEndpoint1) == GetTopLevelDevice(uiEndpoint2);
    }

    public static EndpointDeviceControl GetTopLevelDevice(this UIEndpoint uiEndpoint)
    {
        if (uiEndpoint.IsTopLevel)
        {
            return uiEndpoint.EndpointDevice;
        }

        // The top-level device of a nested device is its nearest visual ancestor with TopLevel
        // visualization.
        return uiEndpoint.EndpointDevice.FindVisualParent<EndpointDeviceControl>(x => x.Visualization == Frontend.Commons.Enums.Visualization.TopLevel);
    }

    public static bool IsOnCombiInternalAxis(this UIEndpoint uiEndpoint, CombiSlotType combiSlotType)
    {
        if (uiEndpoint is not null && uiEndpoint.IsNested)
        {
            var combiSlotControl = uiEndpoint.EndpointDevice.FindVisualParent<CombiSlotControl>();
            if (combiSlotControl is null)
            {
                return false;
            }

            return combiSlotControl.CombiSlotType == combiSlotType;
        }

        return false;
    }

    /// <summary>
    /// Only nested endpoints inside a DMM device can be on the slave axis: those whose device
    /// starts to the right of the left edge of the AxisSeparatorArea child.
    /// </summary>
    public static bool IsOnSlaveAxis(this UIEndpoint uiEndpoint)
    {
        if (uiEndpoint.IsNested)
        {
            var topLevelDevice = uiEndpoint.GetTopLevelDevice();
            if (topLevelDevice is not null && topLevelDevice.EndpointType == EndpointDevice.DMM)
            {
                var midCosLayer = topLevelDevice.FindVisualChild<System.Windows.FrameworkElement>(x => x.Name == "AxisSeparatorArea");
                var startPoint = topLevelDevice.Left + midCosLayer.TranslatePoint(new System.Windows.Point(0, 0), topLevelDevice).X;
                return uiEndpoint.EndpointDevice.Left > startPoint;
            }
        }

        return false;
    }
}
