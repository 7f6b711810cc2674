using System.Linq;

namespace Shared.Motor.DomainModel.Enums
{
    /// <summary>
    /// WindingsSelection - deprecated
    /// </summary>
    /// <remarks>
    /// As SIZERS-9038 this enum is deprecated. It is replaced with the Identification Codes of the asynchronous motor folders (Folders 04 - 06).
    /// It restricts the possible part numbers due to the motor.
    /// So a number behind _deprecated should indicates that this value wasn't part of the code 01 in the original enum "ResultParameterID.WindingsSelection".
    /// The marked values are deprecated, because it is not the case that all restricted possible part numbers are always available from the linear synchronous motors
    /// and some are available from synchronous motors as well.
    /// </remarks>
    public enum WindingsSelection_deprecated
    {
        /// <summary>
        /// The enum's default value, so an unset field or a JSON property missing from the input
        /// reads as UNKNOWN.
        /// </summary>
        UNKNOWN = 0,
        /// <summary>
        /// Motor voltage 208 V in delta (D), 360 V in star (S) connection.
        /// </summary>
        Winding_208_d__360_s_DEPRECATED = 1,

        /// <summary>
        /// Motor voltage 200 V in delta (D), 345 V in star (S) connection.
        /// </summary>
        Winding_200_d__345_s_DEPRECATED = 2,

        /// <summary>
        /// Motor voltage 220 V in delta (D), 380 V in star (S) connection.
        /// </summary>
        Winding_220_d__380_s_DEPRECATED = 3,

        /// <summary>
        /// Motor voltage 230 V in delta (D), 400 V in star (S) connection.
        /// </summary>
        Winding_230_d__400_s_DEPRECATED = 4,

        /// <summary>
        /// Motor voltage 240 V in delta (D), 415 V in star (S) connection.
        /// </summary>
        /// <remarks>
        /// This value is also found in MSC NG "Motor types - DM1G/3AC400V" which has two MSC NG folders, but there
        /// the values are 400V for Delta connection and 690V for Star connection. The values about available windings
        /// are only supported from async MSC NG selection or from motion Basic later. For simplification we assume the
        /// corresponding Delta/Star conversions.
        ///
        /// Generally spoken, there are no restriction possible due to async MSC NG selection or from motion Basic folder
        /// values at the current time.
        /// </remarks>
        Winding_240_d__415_s_DEPRECATED = 5,

        /// <summary>
        /// Motor voltage 380 V in delta (D), 660 V in star (S) connection.
        /// </summary>
        Winding_380_d__660_s_DEPRECATED = 6,

        /// <summary>
        /// Motor voltage 400 V in delta (D), 690 V in star (S) connection.
        /// </summary>
        Winding_400_d__690_s_DEPRECATED = 7,

        /// <summary>
        /// Motor voltage 266 V in delta (D), 460 V in star (S) connection.
        /// </summary>
        Winding_266_d__460_s_DEPRECATED = 8,

        /// <summary>
        /// Motor voltage 440 V in delta (D), 
        /// </summary>
        Winding_440_d = 9,

        /// <summary>
        /// Motor voltage 254 V in delta (D), 440 V in star (S) connection.
        /// </summary>
        Winding_254_d__440_s_DEPRECATED = 10,

        /// <summary>
        /// Motor voltage 460 V in delta (D), 
        /// </summary>
        Winding_460_d = 11,

        /// <summary>
        /// Motor voltage 500 V in delta (D), 
        /// </summary>
        Winding_500_d = 12,

        /// <summary>
        /// Motor voltage 290 V in delta (D), 500 V in star (S) connection.
        /// </summary>
        Winding_290_d__500_s_DEPRECATED = 13,

        /// <summary>
        /// Motor voltage 575 V in delta (D)
        /// </summary>
        Winding_575_d = 14,

        /// <summary>
        /// Motor voltage 330 V in delta (D), 575 V in star (S) connection.
        /// </summary>
        Winding_330_d__575_s_DEPRECATED = 15,

        /// <summary>
        /// Motor voltage 200 V in delta (D).
        /// </summary>
        Winding_200_d = 16,

        /// <summary>
        /// From here on each code has a single connection. A paired code above matches two of
        /// these, e.g. 230 V delta/400 V star matches Winding_230_d (18) and Winding_400_s (26),
        /// since star ≈ delta × √3 (230 × 1.732 ≈ 398). The values are explicit and may be stored,
        /// so never renumber them. 35 to 37 break the voltage order, so sorting by value does not
        /// sort by voltage.
        /// </summary>
        Winding_220_d = 17,
        Winding_230_d = 18,
        Winding_240_d = 19,
        Winding_254_d = 20,
        Winding_330_d = 21,
        Winding_345_s = 22,
        Winding_380_d = 23,
        Winding_380_s = 24,
        Winding_400_d = 25,
        Winding_400_s = 26,
        Winding_415_d = 27,
        Winding_415_s = 28,
        Winding_440_s = 29,
        Winding_460_s = 30,
        Winding_500_s = 31,
        Winding_575_s = 32,
        Winding_660_s = 33,
        Winding_690_s = 34,
        Winding_230_s = 35,
        Winding_480_s = 36,
        Winding_480_d = 37,
    }
}
