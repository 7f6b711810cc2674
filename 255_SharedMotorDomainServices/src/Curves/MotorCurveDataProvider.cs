/*
 * Holds one curve-data service per input type and returns the one that matches the requested type
 * argument, so helpers can get an IMotorCurveData<T> by input type alone. Each cast succeeds only
 * if the injected service implements IMotorCurveData for that input type. Any two providers
 * compare equal, whatever services they hold, and every provider has hash code 0.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Curves;

namespace Shared.Motor.DomainServices.Curves;

public class MotorCurveDataProvider : EqualityComparerBase<MotorCurveDataProvider>, IMotorCurveDataProvider
{
    private IThermalMotorCurveData ThermalMotorCurve { get; }
    private IStandardMotorCurveData StandardMotorCurve { get; }
    private ILinearMotorCurveData LinearMotorCurve { get; }

    public MotorCurveDataProvider(IThermalMotorCurveData thermalMotorCurve, IStandardMotorCurveData standardMotorCurve, ILinearMotorCurveData linearMotorCurve)
    {
        ThermalMotorCurve = thermalMotorCurve;
        StandardMotorCurve = standardMotorCurve;
        LinearMotorCurve = linearMotorCurve;
    }

    public IMotorCurveData<T>? GetMotorCurveData<T>()
    {
        if (typeof(T) == typeof(StandardMotorCurveDataInput))
        {
            return (IMotorCurveData<T>)StandardMotorCurve;
        }
        if (typeof(T) == typeof(ThermalMotorCurveDataInput))
        {
            return (IMotorCurveData<T>)ThermalMotorCurve;
        }
        if (typeof(T) == typeof(LinearMotorCurveDataInput))
        {
            return (IMotorCurveData<T>)LinearMotorCurve;
        }
        // Type arguments other than the three known input types give null rather than an
        // exception.
        return null;
    }

    public override bool Equals(object? obj)
    {
        return obj is MotorCurveDataProvider;
    }

    public override int GetHashCode()
    {
        return 0;
    }
}
