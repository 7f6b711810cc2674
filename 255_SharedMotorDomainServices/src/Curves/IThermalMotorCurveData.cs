using Shared.Motor.DomainModel.Curves;

namespace Shared.Motor.DomainServices.Curves;

/// <summary>
/// Curve source for the thermal model curves (read through <see cref="ThermalMotorCurveDataInput"/>); the own type lets
/// the curve data provider get exactly this source injected.
/// </summary>
public interface IThermalMotorCurveData : IMotorCurveData<ThermalMotorCurveDataInput>
{
}
