// Notification codes for the 24 V consumers of a converter, raised on the converter id (missing from the first commit).
namespace Desktop.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Codes raised on the converter id when a 24 V consumer of it changes.
/// </summary>
public enum Converter24VConsumerNotifications
{
    /// <summary>The DRIVE-CLiQ motor module connection changed (140's motor module observer).</summary>
    DmmNumberChanged = 40007,

    /// <summary>The number of signal lamps changed.</summary>
    LampsCountChanged = 40060,

    /// <summary>The voltage supply of the speed sensor changed.</summary>
    SpeedSensorVoltageSupplyChanged = 40061,

    /// <summary>The current of the brake control module changed.</summary>
    StratedBrakeControlModuleCurrentChanged = 40062,

    /// <summary>The extra 24 V consumer currents changed.</summary>
    AdditionalConsumerChanged = 40063,
}
