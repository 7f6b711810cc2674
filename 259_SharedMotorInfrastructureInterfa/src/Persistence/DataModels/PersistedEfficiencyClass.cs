/*
 * Required energy efficiency, read as a nullable value by GetRequiredEnergyEfficiency.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedEfficiencyClass
    {
        /// <summary>
        /// Any sits below None at -1; the other members fall in blocks 1 to 5, 11 to 14 and 21 to
        /// 24.
        /// </summary>
        Any = -1,
        None = 0,
        IE1 = 1,
        IE2 = 2,
        IE3 = 3,
        IE4 = 4,
        IE5 = 5,
        NemaStd = 11,
        NemaHigh = 12,
        NemaPrem = 13,
        NemaSuperPrem = 14,
        ChinaGrade1 = 21,
        ChinaGrade2 = 22,
        ChinaGrade3 = 23,
        ChinaGrade4 = 24,
    }
}
