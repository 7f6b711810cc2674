/*
 * Two interpolation choices; Linear is zero and so the default.
 */
namespace Shared.Motor.DomainModel.Enums;

public enum CurrentInterpolationType
{
    Linear,

    Quadratic
}
