/*
 * Brake supply setups 0 to 3; only ACWithFunctRectifier has a name that differs from its text,
 * AC_FR.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum MechanicalBrakeSupplyVoltageSetupDb
{
    [DbString("AC")] AC = 0,
    [DbString("AC_FR")] ACWithFunctRectifier = 1,
    [DbString("DC")] DC = 2,
    [DbString("DC3")] DC3 = 3
}
