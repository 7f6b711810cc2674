// Notification codes the axis cable controller registers for, under the names it uses (missing from the first commit; codes as 119's notification enums and 104's cable broker give them).
using Desktop.Common.Infrastructure.Commons.Observer;

namespace Desktop.Cable.UI.Backend;

/// <summary>
/// Codes raised on the axis, motor, alien motor, converter and cable that the cable connection
/// overview of an axis follows.
/// </summary>
public static class NotificationIds
{
    /// <summary>A motor created on or removed from the axis (20001).</summary>
    public const int AxisMotorCreated = (int)AxisNotifications.MotorCreated;

    /// <summary>An alien motor created on or removed from the axis.</summary>
    public const int AxisAlienMotorCreated = 20013;

    /// <summary>A drive system created on or removed from the axis (rotary motors share this code).</summary>
    public const int AxisDriveSystemCreated = (int)AxisNotifications.MotorRemoved;

    /// <summary>A converter created on or removed from the axis (20005).</summary>
    public const int AxisConverterCreated = (int)AxisNotifications.ConverterCreated;

    /// <summary>An S drive system (combi) created on or removed from the axis.</summary>
    public const int AxisSDriveSystemCreated = 20017;

    /// <summary>A DDC drive system (combi) created on or removed from the axis.</summary>
    public const int AxisDdcDriveSystemCreated = 20018;

    /// <summary>The motor device altered (30004), forced ventilation included.</summary>
    public const int MotorForceVentilationWindAvailableChanged = (int)MotorNotifications.RatedPowerBrakingChanged;

    /// <summary>The description of the alien motor changed.</summary>
    public const int AlienMotorDescriptionChanged = 31000;

    /// <summary>The articles of the converter changed (40005).</summary>
    public const int ConverterArticleChanged = (int)ConverterNotifications.ArticleInformationChanged;

    /// <summary>The cable segmentation of the first direct measuring system changed.</summary>
    public const int CableDms1CableSegmentationTypeChanged = 50001;

    /// <summary>The cable segmentation of the second direct measuring system changed.</summary>
    public const int CableDms2CableSegmentationTypeChanged = 50002;
}
