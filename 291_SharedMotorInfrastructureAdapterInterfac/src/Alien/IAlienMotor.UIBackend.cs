// Members of the alien motor adapter that the motor UI backend (181) calls, as the plug-in alien motor (180) declares them.
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

public partial interface IAlienMotor
{
    void SetIsSiemens(bool value);
    /// <summary>
    /// The ...IsSelected setters take only a bool; the matching cable data is written separately
    /// through SetPowerCableData and SetSignalCableData.
    /// </summary>
    void SetOutputPulseFrequencyIsSelected(bool selection);
    void SetPowerCableData(PowerCableVariant? variant, PowerCableConnector? connector, string? crossSection);
    void SetPowerConnIsSelected(bool selection);
    /// <summary>
    /// The two safety flags passed here can also be set on their own through
    /// SetUsableAsSingleSafetyEncoder and SetUsableForDualEncoderSafety.
    /// </summary>
    void SetSignalCableData(SignalType? signalType, SignalConnector? connector, bool usableAsSingleSafetyEncoder, bool usableForDualEncoderSafety);
    void SetSignalConnIsSelected(bool selection);
    void SetSpeedLimitMaxInducedVoltageIsSelected(bool selection);
    void SetTechnology(Technology technology);
    void SetOrderNumber(string? value);
    void SetShortName(string? value);
    void SetManufacturer(string? value);
    /// <summary>
    /// The pole count may be null, while SetAttributeValue requires a non-null NumericInputValue
    /// for the given AlienMotorAttributeId.
    /// </summary>
    void SetPoleCount(Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue? value);
    void SetAttributeValue(AlienMotorAttributeId id, Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue value);
    void SetUsableAsSingleSafetyEncoder(bool value);
    void SetUsableForDualEncoderSafety(bool value);
}
