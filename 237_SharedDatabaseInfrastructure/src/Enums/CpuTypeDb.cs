/*
 * CPU types with underscored upper-case DbString texts; most member names drop the underscores,
 * e.g. Et200Pro pairs with ET_200_PRO, and values run 0 to 9 by position.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum CpuTypeDb
{
    [DbString("S7_1500")] S7_1500,
    [DbString("ET_200_PRO")] Et200Pro,
    [DbString("ET_200_SP")] Et200Sp,
    [DbString("SIMATIC_1508")] Simatic1508,
    [DbString("S7_1500_DriveController")] S7_1500DriveController,
    [DbString("SINUMERIK_MC")] SinumerikMc,
    [DbString("SINUMERIK_808D")] Sinumerik808D,
    [DbString("SINUMERIK_ONE")] SinumerikOne,
    [DbString("SINUMERIK_828D")] Sinumerik828D,
    [DbString("SINUMERIK_840D")] Sinumerik840D
}
