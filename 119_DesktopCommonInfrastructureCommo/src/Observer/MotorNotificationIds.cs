// Notification codes raised on a motor id, under the names the UI backends register for (missing from the first commit).
namespace Desktop.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Codes that 180's motor change-set observer raises on the motor or drive system id.
/// </summary>
public enum MotorNotificationIds
{
    /// <summary>Base type or motor connection changed.</summary>
    MotorConnectionChanged = 30000,

    /// <summary>Device altered (articles, braking resistor solution): the networks are calculated again.</summary>
    RatedPowerBrakingChanged = 30004,

    /// <summary>The power supply configuration the motor needs changed.</summary>
    NumberOfPowerModulesChanged = 30009,

    /// <summary>The articles or the name of the motor changed.</summary>
    HardwareEditorSettingsChanged = 30011,
}
