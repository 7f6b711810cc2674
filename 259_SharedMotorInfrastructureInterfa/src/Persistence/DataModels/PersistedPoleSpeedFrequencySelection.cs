/*
 * Pole speed frequency selection, read as a nullable value by GetPoleSpeedFrequencySelection, with
 * UNKNOWN 0 as the default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedPoleSpeedFrequencySelection
    {
        UNKNOWN = 0,
        PSF_4_1500_50 = 1,
        PSF_4_1800_60 = 2,
        PSF_4_1800_60_50HzPower = 3,
        PSF_4_2610_87 = 4,
        PSF_4_3120_104 = 5,
        PSF_4_3120_104_87HzPower = 6,
        PSF_2_3000_50 = 7,
        PSF_2_3600_60 = 8,
        PSF_2_3600_60_50HzPower = 9,
        PSF_6_1000_50 = 10,
        PSF_6_1740_87 = 11,
        PSF_6_1200_60 = 12,
        PSF_6_1200_60_50HzPower = 13,
        PSF_6_2080_104 = 14,
        PSF_6_2080_104_87HzPower = 15,
        PSF_8_750_50 = 16,
        PSF_8_1305_87 = 17,
        PSF_8_900_60 = 18,
        PSF_8_900_60_50HzPower = 19,
        PSF_8_1560_104 = 20,
        PSF_8_1560_104_87HzPower = 21,
        /// <summary>
        /// Numbers follow declaration order, not name order: PSF_2_5220_87 is 22 while the other
        /// PSF_2 members sit at 7 to 9, and 23 to 30 are appended after it.
        /// </summary>
        PSF_2_5220_87 = 22,
        PSF_6_1500_75 = 23,
        PSF_6_3000_150 = 24,
        PSF_8_1500_100 = 25,
        PSF_8_3000_200 = 26,
        PSF_6_1800_90 = 27,
        PSF_6_3600_180 = 28,
        PSF_8_1800_120 = 29,
        PSF_8_3600_240 = 30,
    }
}
