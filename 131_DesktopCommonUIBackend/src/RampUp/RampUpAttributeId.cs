namespace Desktop.Common.UI.Backend.RampUp;

/// <summary>
/// The numeric ramp-up inputs of <see cref="Controller.RampUp.IRampUpUserInputController"/>.
/// </summary>
public enum RampUpAttributeId
{
    LoadInertiaAtMotorShaft,
    CounterTorqueAtMotorShaft,
    MaxRampUpSpeed,
    MechanicalTorqueLimit,
    UsedMaximumInfeedPower,
    UsedMaximumRegenerativeOrBrakingPower
}
