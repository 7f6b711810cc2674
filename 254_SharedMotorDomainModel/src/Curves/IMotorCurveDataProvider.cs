/*
 * Hands out a curve data source typed for any input type T.
 */
namespace Shared.Motor.DomainModel.Curves;

public interface IMotorCurveDataProvider
{
    IMotorCurveData<T> GetMotorCurveData<T>();
}
