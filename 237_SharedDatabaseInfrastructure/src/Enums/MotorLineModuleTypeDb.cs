/*
 * Line module setups numbered from 1, with texts ALM, ALM_SM and SLMBLM.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum MotorLineModuleTypeDb
{
    [DbString("ALM")] Alm = 1,
    [DbString("ALM_SM")] AlmSmartMode = 2,
    [DbString("SLMBLM")] SlmBlm = 3
}
