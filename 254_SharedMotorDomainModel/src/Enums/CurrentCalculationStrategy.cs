namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// NoLimitation is 0, so it is the value of an unset strategy.
/// </summary>
public enum CurrentCalculationStrategy
{
    /// <summary>
    /// Current calculation with no talistatus restrictions (sizer internal value)
    /// </summary>
    NoLimitation,

    /// <summary>
    /// Current calculation but the result is restricted to OK (talistatus)
    /// </summary>
    CalculateButRestrictedUse,
    
    /// <summary>
    /// No current calculation with stall current
    /// </summary>
    NoCalculation,
}
