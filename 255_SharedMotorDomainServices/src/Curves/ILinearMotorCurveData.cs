using Shared.Motor.DomainModel.Curves;

namespace Shared.Motor.DomainServices.Curves;

/// <summary>
/// Curve source for the linear motor curves (read through <see cref="LinearMotorCurveDataInput"/>); the own type lets
/// the curve data provider get exactly this source injected.
/// </summary>
public interface ILinearMotorCurveData : IMotorCurveData<LinearMotorCurveDataInput>
{
}
