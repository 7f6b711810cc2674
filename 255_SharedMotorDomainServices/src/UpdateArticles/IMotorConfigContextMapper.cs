/*
 * Contract that turns motor configuration enums into integer codes, with CoolingMethod overloaded
 * for rotary and linear cooling types; the mounting position code depends on both positions and
 * output side, and only it and the temperature class may return null.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainServices.UpdateArticles;

public interface IMotorConfigContextMapper
{
    int? MountingPosition(MountingPositions positions, OutputSide outputSide);
    int CoolingMethod(CoolingMethod coolingMethod);
    int CoolingMethod(CoolingMethodLinearMotor coolingMethodLinear);
    int SecondarySectionType(SecondarySectionConfiguration secondarySectionConfig);
    int Connection(Connection connection);
    int? TemperatureClass(TemperatureClass? temperatureClass);
}
