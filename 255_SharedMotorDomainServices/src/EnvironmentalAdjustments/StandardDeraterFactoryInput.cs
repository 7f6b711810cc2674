/*
 * Immutable set of the settings a standard derater factory needs: derating type, horizontal and
 * vertical derating curves, motor technology, coolant temperature source and altitude. Each is
 * copied from the primary constructor into a get-only property.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class StandardDeraterFactoryInput(
    DeratingType deratingType,
    CurveData3D deratingCurveHorizontal,
    CurveData3D deratingCurveVertical,
    MotorTechnology motorTechnology,
    ICoolantTemperatureProvider coolantTemperatureProvider,
    int altitude)
{
    public DeratingType DeratingType { get; } = deratingType;
    public CurveData3D DeratingCurveHorizontal { get; } = deratingCurveHorizontal;
    public CurveData3D DeratingCurveVertical { get; } = deratingCurveVertical;
    public MotorTechnology MotorTechnology { get; } = motorTechnology;
    public ICoolantTemperatureProvider CoolantTemperatureProvider { get; } = coolantTemperatureProvider;
    /// <summary>
    /// Altitude is a plain integer; no range is checked.
    /// </summary>
    public int Altitude { get; } = altitude;
}
