using System;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Backend.RampUp;

namespace Desktop.Common.UI.Backend.Controller.RampUp;

/// <summary>
/// The user inputs of the ramp-up calculation of an axis as input items; InputChanged is raised
/// after the items were refreshed.
/// </summary>
public interface IRampUpUserInputController : IController
{
    event EventHandler InputChanged;

    SingleNumericInputItem<RampUpAttributeId> LoadInertiaAtMotorShaftItem { get; }
    SingleNumericInputItem<RampUpAttributeId> CounterTorqueAtMotorShaftItem { get; }
    SingleInputItem<bool> UseLoadAsAdditionalCounterTorqueItem { get; }
    SingleNumericInputItem<RampUpAttributeId> MaxRampUpSpeedItem { get; }
    SingleNumericInputItem<RampUpAttributeId> MechanicalTorqueLimitItem { get; }
    SingleNumericInputItem<RampUpAttributeId> UsedMaximumInfeedPowerItem { get; }
    SingleNumericInputItem<RampUpAttributeId> UsedMaximumRegenerativeOrBrakingPowerItem { get; }
    SingleInputItem<bool> ConsiderRampUpInDcLinkPowerCalculationItem { get; }
    SingleInputItem<bool> ConsiderRampDownInDcLinkPowerCalculationItem { get; }
}
