/*
 * Provides the derater factory for the thermal model together with its input type. CreateDerater
 * does not read its input and returns a new EmptyDerater on every call. As with the curve-data
 * provider, all factory instances compare equal and share hash code 0, so equality never depends
 * on any instance state.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class ThermalModelDeraterFactory : EqualityComparerBase<ThermalModelDeraterFactory>, IThermalModelDeraterFactory
{
    public IDerater CreateDerater(ThermalModelDeraterFactoryInput input)
    {
        return new EmptyDerater();
    }

    public override bool Equals(object? obj)
    {
        return obj is ThermalModelDeraterFactory;
    }

    public override int GetHashCode()
    {
        return 0;
    }
}

/// <summary>
/// Carries the same six settings as StandardDeraterFactoryInput. They are set once in the
/// constructor and exposed read-only, and none is checked for null.
/// </summary>
public class ThermalModelDeraterFactoryInput
{
    public DeratingType DeratingType { get; }
    public CurveData3D DeratingCurveHorizontal { get; }
    public CurveData3D DeratingCurveVertical { get; }
    public MotorTechnology MotorTechnology { get; }
    public ICoolantTemperatureProvider CoolantTemperatureProvider { get; }
    public int Altitude { get; }
    public ThermalModelDeraterFactoryInput(DeratingType deratingType, CurveData3D deratingCurveHorizontal, CurveData3D deratingCurveVertical, MotorTechnology motorTechnology, ICoolantTemperatureProvider coolantTemperatureProvider, int altitude)
    {
        DeratingType = deratingType;
        DeratingCurveHorizontal = deratingCurveHorizontal;
        DeratingCurveVertical = deratingCurveVertical;
        MotorTechnology = motorTechnology;
        CoolantTemperatureProvider = coolantTemperatureProvider;
        Altitude = altitude;
    }
}
