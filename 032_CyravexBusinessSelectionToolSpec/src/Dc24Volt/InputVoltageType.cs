namespace Cyravex.Business.SelectionTool.Specific.Dc24Volt;

/// <summary>
///     Describes the type of Input Voltage an ET200 needs.
/// </summary>
public enum InputVoltageType
{
    /// <summary>
    /// None is the zero value, so an unset field reads as None.
    /// </summary>
    None = 0,
    OnePhaseAc,
    ThreePhaseAc,
    OnePhaseAcDc,
    OneTwoPhaseAc,
    Dc
}
