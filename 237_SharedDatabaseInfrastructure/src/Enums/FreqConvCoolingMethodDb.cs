/*
 * Cooling methods 0 to 5 with one-letter texts; W and E also appear in MotorCoolingMethodDb, but
 * with other numbers: W is 0 here and 2 there.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum FreqConvCoolingMethodDb
{
    [DbString("W")] WaterCooling = 0,
    [DbString("C")] WaterCooledColdPlate = 1,
    [DbString("L")] AirCooled = 2,
    [DbString("P")] AirCooledPushThrough = 3,
    [DbString("E")] SelfVentilated = 4,
    [DbString("Q")] Liquid = 5
}
