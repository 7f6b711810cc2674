/*
 * Declares the input items a caller reads to show and edit one alien motor's data. Identification
 * uses string and boolean items. Ratings and electrical constants are numeric items keyed by
 * AlienMotorAttributeId. Power-cable and signal options are select items. Rotary and linear
 * counterparts sit side by side, such as torque beside force and speed beside velocity, and every
 * member is declared whatever Technology GetTechnology returns. Update is the only command, and
 * the interface sets no rule on when it must be called.
 */
using Desktop.Common.UI.Backend.Controller.InputItems;
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

namespace Desktop.Motor.UI.Backend.Interfaces.Alien;

public interface IMotorDataProvider
{
    Technology GetTechnology();
    SingleInputItem<string> OrderNumber { get; }
    SingleInputItem<string> ShortName { get; }
    SingleInputItem<bool> IsSiemens { get; }
    SingleInputItem<string> Manufacturer { get; }

    SingleNumericInputItem<AlienMotorAttributeId> RatedPower { get; }
    SingleNumericInputItem<AlienMotorAttributeId> RatedTorque { get; }
    SingleNumericInputItem<AlienMotorAttributeId> RatedForce { get; }
    SingleNumericInputItem<AlienMotorAttributeId> MaxTorque { get; }
    SingleNumericInputItem<AlienMotorAttributeId> MaxForce { get; }
    SingleNumericInputItem<AlienMotorAttributeId> StaticTorque { get; }
    SingleNumericInputItem<AlienMotorAttributeId> StaticForce { get; }
    SingleNumericInputItem<AlienMotorAttributeId> RatedSpeed { get; }
    SingleNumericInputItem<AlienMotorAttributeId> VelocityAtRatedForce { get; }
    SingleNumericInputItem<AlienMotorAttributeId> MaxSpeed { get; }
    SingleNumericInputItem<AlienMotorAttributeId> VelocityAtMaxForce { get; }
    SingleNumericInputItem<AlienMotorAttributeId> MaxVelocity { get; }
    SingleNumericInputItem<AlienMotorAttributeId> RatedCurrent { get; }
    SingleNumericInputItem<AlienMotorAttributeId> MaxCurrent { get; }
    SingleNumericInputItem<AlienMotorAttributeId> Efficiency { get; }
    SingleNumericInputItem<AlienMotorAttributeId> StallCurrent { get; }

    /// <summary>
    /// PoleCount is a plain SingleInputItem of NumericInputValue, so unlike its neighbours it
    /// carries no AlienMotorAttributeId key.
    /// </summary>
    SingleInputItem<NumericInputValue> PoleCount { get; }
    SingleNumericInputItem<AlienMotorAttributeId> PolePitch { get; }
    SingleNumericInputItem<AlienMotorAttributeId> RatedFrequency { get; }
    SingleNumericInputItem<AlienMotorAttributeId> StrandResistanceCold { get; }
    SingleNumericInputItem<AlienMotorAttributeId> VoltageConstantAtColdMotorRotary { get; }
    SingleNumericInputItem<AlienMotorAttributeId> VoltageConstantAtColdMotorLinear { get; }
    SingleNumericInputItem<AlienMotorAttributeId> MinPulseFrequency { get; }

    SingleSelectInputItem<PowerCableVariant> PowerCableVariantItem { get; }
    SingleSelectInputItem<PowerCableConnector> PowerCableConnectorItem { get; }
    /// <summary>
    /// The cross-section choices are strings, not an enum like the other cable and signal
    /// selections.
    /// </summary>
    SingleSelectStringInputItem PowerCableCrossSectionItem { get; }
    SingleSelectInputItem<SignalType> SignalTypeItem { get; }
    SingleSelectInputItem<SignalConnector> SignalConnectorItem { get; }
    SingleInputItem<bool> UsableAsSingleSafetyEncoder { get; }
    SingleInputItem<bool> UsableForDualEncoderSafety { get; }
    void Update();
}
