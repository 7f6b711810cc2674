// Notification codes raised on a motor id, under the names the UI backends register for (missing from the first commit).
namespace Desktop.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Codes that 180's motor change-set observer raises on the motor or drive system id.
/// </summary>
public enum MotorNotifications
{
    /// <summary>Base type or motor connection changed.</summary>
    MotorConnectionChanged = 30000,

    /// <summary>Device altered (articles, braking resistor solution): the networks are calculated again.</summary>
    RatedPowerBrakingChanged = 30004,

    /// <summary>The power supply configuration the motor needs changed.</summary>
    NumberOfPowerModulesChanged = 30009,

    /// <summary>The articles or the name of the motor changed.</summary>
    HardwareEditorSettingsChanged = 30011,

    /// <summary>The base type (data id, motor type) was selected (180's motor observer, 30000).</summary>
    BaseTypeSelected = 30000,

    /// <summary>A dimensioning specification (cooling method, brake, ...) changed (180's motor observer, 30002).</summary>
    DimensioningSpecificationsChanged = 30002,

    /// <summary>The validity of the motor product selection changed (180's motor observer, validation status 30008).</summary>
    MotorProductSelectionValidityChanged = 30008,

    /// <summary>The manufacturer series of the motor changed. No observer raises it yet; next free code.</summary>
    ManufacturerSeriesChanged = 30012,

    /// <summary>The axial force ratios of support 1 changed. No observer raises it yet; next free code.</summary>
    Support1AxialForceRatiosChanged = 30013,

    /// <summary>The axial force ratios of support 2 changed. No observer raises it yet; next free code.</summary>
    Support2AxialForceRatiosChanged = 30014,

    /// <summary>Properties of an alien motor changed (180's alien motor observer, 31000).</summary>
    AlienMotorSelected = 31000,

    /// <summary>The dimensioning or validation status of an alien motor changed (180's alien motor observer, 31010).</summary>
    MotorDimensioningStatusChanged = 31010,
}
