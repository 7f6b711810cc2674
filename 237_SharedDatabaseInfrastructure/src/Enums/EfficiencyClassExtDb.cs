/*
 * Efficiency classes numbered in bands of ten, so the tens digit marks the family: IE1 to IE5 take
 * 1 to 5, the NEMA classes 11 to 14, and the Grade classes 21 to 24. No member has 0.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum EfficiencyClassExtDb
{
    [DbString("IE1")] Ie1 = 1,
    [DbString("IE2")] Ie2 = 2,
    [DbString("IE3")] Ie3 = 3,
    [DbString("IE4")] Ie4 = 4,
    [DbString("IE5")] Ie5 = 5,
    [DbString("NEMAStd")] NemaStd = 11,
    [DbString("NEMAHigh")] NemaHigh = 12,
    [DbString("NEMAPrem")] NemaPrem = 13,
    [DbString("NEMASuperPrem")] NemaSuperPrem = 14,
    [DbString("Grade1")] Grade1 = 21,
    [DbString("Grade2")] Grade2 = 22,
    [DbString("Grade3")] Grade3 = 23,
    [DbString("Grade4")] Grade4 = 24
}
