using Shared.Motor.DomainModel.Curves;

namespace Shared.Motor.DomainServices.Curves;

/// <summary>
/// Curve source for the standard (rotary catalogue) curves (read through <see cref="StandardMotorCurveDataInput"/>); the own type lets
/// the curve data provider get exactly this source injected.
/// </summary>
public interface IStandardMotorCurveData : IMotorCurveData<StandardMotorCurveDataInput>
{
}
