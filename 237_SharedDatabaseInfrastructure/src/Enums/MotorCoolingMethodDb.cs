/*
 * Motor cooling methods 0 to 4 tagged E, F, W, N and O; W and N match the letters of
 * LinearMotorCoolingMethodsDb but not its numbers.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum MotorCoolingMethodDb
{
    [DbString("E")] SelfCooling = 0,
    [DbString("F")] ForcedAirCooling = 1,
    [DbString("W")] WaterCooling = 2,
    [DbString("N")] NaturalCooling = 3,
    [DbString("O")] OpenCircuitVentilation = 4
}
