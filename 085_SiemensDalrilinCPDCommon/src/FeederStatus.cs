namespace Siemens.Dalrilin.CPD.Common;

using System;

/// <summary>
/// Represents the feeder status.
/// </summary>
[Flags]
public enum FeederStatus
{
    /// <summary>
    /// Feeder is configured and ok.
    /// </summary>
    Ok = 0,

    /// <summary>
    /// No devices in the feeder.
    /// </summary>
    NoDevicesFound = 1,

    /// <summary>
    /// Feeder is empty or without devices.
    /// </summary>
    NotConfigured = 2,

    /// <summary>
    /// Devices in the feeder are invalid.
    /// </summary>
    InvalidConfiguration = 4,

    /// <summary>
    /// Error calculating feeder status.
    /// </summary>
    UnexpectedError = 8
}
