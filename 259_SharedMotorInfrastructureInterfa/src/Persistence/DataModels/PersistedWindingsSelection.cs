/*
 * Windings selection read as a nullable value by GetWindingsSelection; UNKNOWN 0 is the default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedWindingsSelection
    {
        UNKNOWN = 0,
        Winding_200_d = 1,
        Winding_220_d = 2,
        Winding_230_s = 3,
        Winding_230_d = 4,
        Winding_240_d = 5,
        Winding_254_d = 6,
        Winding_330_d = 7,
        Winding_345_s = 8,
        Winding_380_s = 9,
        Winding_380_d = 10,
        Winding_400_s = 11,
        Winding_400_d = 12,
        Winding_415_s = 13,
        Winding_415_d = 14,
        Winding_440_s = 15,
        Winding_440_d = 16,
        Winding_460_s = 17,
        Winding_460_d = 18,
        Winding_480_s = 19,
        Winding_480_d = 20,
        Winding_500_s = 21,
        Winding_500_d = 22,
        Winding_575_s = 23,
        Winding_575_d = 24,
        Winding_660_s = 25,
        /// <summary>
        /// Numbers do not follow name order here: Winding_660_s 25 and Winding_690_s 26 come before
        /// Winding_660_d 27, and the Winding_550 members are appended as 29 and 30.
        /// </summary>
        Winding_690_s = 26,
        Winding_660_d = 27,
        Winding_690_d = 28,
        Winding_550_s = 29,
        Winding_550_d = 30,
    }
}
