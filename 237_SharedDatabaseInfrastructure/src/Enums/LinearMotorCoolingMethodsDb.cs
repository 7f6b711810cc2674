/*
 * Linear motor cooling, tagged W for WaterCooling 0 and N for NaturalCooling 1.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum LinearMotorCoolingMethodsDb
{
    [DbString("W")] WaterCooling = 0,
    [DbString("N")] NaturalCooling = 1
}
