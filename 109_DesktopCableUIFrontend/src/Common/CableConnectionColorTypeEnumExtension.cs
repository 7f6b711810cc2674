/*
 * Maps cable connection categories to drawing colours for the WPF cable view.
 * GetCableConnectionColorType turns a cable type, optionally refined by a signal type, into a
 * colour category. GetBrush then turns that category into a brush, and IsDirectMeasuringSystem
 * picks out the two measuring-system categories.
 */
using System.Windows.Media;

using Shared.Cable.DomainModel;

namespace Desktop.Cable.UI.Frontend.Common;

public static class CableConnectionColorTypeEnumExtension
{
    /// <summary>
    /// 获得连线的颜色
    /// </summary>
    public static Brush GetBrush(this CableConnectionColorType cableConnectionColorType)
    {
        // Holds ForestGreen, so the temperature category and both measuring-system categories draw
        // in the same green as signal lines.
        var orangeBrush = Brushes.ForestGreen;

        // Undefined and any value not listed here fall back to red, so an unmapped category still
        // gets a visible brush.
        return cableConnectionColorType switch
        {
            CableConnectionColorType.ConnectionColorUndefined => Brushes.Red,
            CableConnectionColorType.ConnectionColorPower => Brushes.Orange,
            CableConnectionColorType.ConnectionColorBrake => Brushes.DarkSlateGray,
            CableConnectionColorType.ConnectionColorSignal => Brushes.ForestGreen,
            CableConnectionColorType.ConnectionColorTemperature => orangeBrush,
            CableConnectionColorType.ConnectionColorDriveCliQ => new SolidColorBrush(CableLayoutSettings.CableConnectionColorDq),
            CableConnectionColorType.ConnectionColorDms1 => orangeBrush,
            CableConnectionColorType.ConnectionColorDms2 => orangeBrush,
            _ => Brushes.Red
        };
    }

    /// <summary>
    /// 是否是直接测量系统
    /// </summary>
    public static bool IsDirectMeasuringSystem(this CableConnectionColorType cableConnectionColorType)
    {
        // Only Dms1 and Dms2 return true; every other category, including undefined, returns
        // false.
        return cableConnectionColorType switch
        {
            CableConnectionColorType.ConnectionColorDms1 => true,
            CableConnectionColorType.ConnectionColorDms2 => true,
            _ => false
        };
    }

    public static CableConnectionColorType GetCableConnectionColorType(this CableConnectionType cableConnectionType, SignalConnectionType signalConnectionType = SignalConnectionType.UNKNOWN)
    {
        // A DriveCliQ signal overrides the cable type: a Signal cable with SIG_DQ yields
        // ConnectionColorDriveCliQ, while the default UNKNOWN leaves the choice to the switch
        // below.
        if (signalConnectionType == SignalConnectionType.SIG_DQ)
        {
            return CableConnectionColorType.ConnectionColorDriveCliQ;
        }

        // Unlisted cable types map to ConnectionColorUndefined, which GetBrush draws in red.
        return cableConnectionType switch
        {
            CableConnectionType.Power => CableConnectionColorType.ConnectionColorPower,
            CableConnectionType.Signal => CableConnectionColorType.ConnectionColorSignal,
            CableConnectionType.Brake => CableConnectionColorType.ConnectionColorBrake,
            CableConnectionType.Temperature => CableConnectionColorType.ConnectionColorTemperature,
            CableConnectionType.DriveCLiQ => CableConnectionColorType.ConnectionColorDriveCliQ,
            CableConnectionType.DirectMeasurementSystem1 => CableConnectionColorType.ConnectionColorDms1,
            CableConnectionType.DirectMeasurementSystem2 => CableConnectionColorType.ConnectionColorDms2,
            _ => CableConnectionColorType.ConnectionColorUndefined
        };
    }
}
