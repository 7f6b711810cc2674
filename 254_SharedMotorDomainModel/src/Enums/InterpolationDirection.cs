using System.ComponentModel;

namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// Y is 0, so an unset direction means the standard case.
/// </summary>
public enum InterpolationDirection
{
    /// <summary>
    /// Used as standard case when X is the main axis!
    /// </summary>
    [Description("Y")]
    Y,

    /// <summary>
    /// Used for reverse interpolation cases when Y/frequency is the main axis while using simulation point x (speed) as reference
    /// </summary>
    [Description("X")]
    X
}
