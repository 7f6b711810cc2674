/*
 * Describes an alien motor as stored data: settable properties with no logic. The nullable members
 * can be left unset, while IsSiemens and the two safety flags always carry a value, false by
 * default.
 */
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels;

/// <summary>
/// Persisted data of an alien (third-party) motor. Its property names are the keys under which the
/// motor's properties are stored.
/// </summary>
public sealed class PersistedMotor
{
    public PersistedTechnology? MotorTechnology { get; set; }
    public bool? OutputPulseFrequencyIsSelected { get; set; }
    public bool? PowerConnIsSelected { get; set; }
    public bool? SignalConnIsSelected { get; set; }
    public bool? SpeedLimitMaxInducedVoltageIsSelected { get; set; }
    public string MotorOrderNumber { get; set; }
    public string MotorShortName { get; set; }
    public bool IsSiemens { get; set; }
    public string Manufacturer { get; set; }
    /// <summary>
    /// The pole count is kept as a numeric input value rather than a plain number, unlike the other
    /// entries.
    /// </summary>
    public NumericInputValue PoleCount { get; set; }
    public PersistedPowerCableVariant? PowerCableVariant { get; set; }
    public PersistedPowerCableConnector? PowerCableConnector { get; set; }
    public string PowerCableCrossSection { get; set; }
    public PersistedSignalType? SignalType { get; set; }
    public PersistedSignalConnector? SignalConnector { get; set; }
    public bool UsableAsSingleSafetyEncoder { get; set; }
    public bool UsableForDualEncoderSafety { get; set; }
}
