/*
 * Maps each PoleSpeedFrequencySelection value to a text id through one switch in an extension
 * method. The cases are grouped by pole count, with the groups the code marks as old psf-data
 * using an "ID_" prefix and those marked as new psf-data using "Sizer_ID_". A value that matches
 * no case, such as an integer cast to the enum that has no named member, produces an empty string
 * instead of an exception.
 */
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for PoleSpeedFrequency enum
/// </summary>
public static class PoleSpeedFrequencySelectionEnumExtension
{
    /// <summary>
    ///     Get the text id of a PoleSpeedFrequencySelection enum
    /// </summary>
    /// <param name="selection">The selection enum to make the text from</param>
    /// <returns>The text id of the selection</returns>
    public static string GetTextId(this PoleSpeedFrequencySelection selection)
    {
        // Starts empty so that any value without a case below is returned as "" rather than a text
        // id.
        var result = "";

        switch (selection)
        {
            // is needed as default value for idx properties in PoleSpeedFrequencySelectionCollection
            // cause in PSF-List, there is no value for none
            case PoleSpeedFrequencySelection.UNKNOWN:
                // Unlike every other case, this returns a bracketed placeholder and not an "ID_"
                // key, so the UNKNOWN default can be told apart from real selections.
                result = "<PoleSpeedFrequencySelection>";
                break;

            // old psf-data (units with 4 poles)
            case PoleSpeedFrequencySelection.PSF_4_1500_50:
                // Only the pole count and the frequency go into the key, and the speed is left
                // out: PSF_4_1500_50 becomes "ID_PolesRefSpeed_4_50", and 1500 does not appear in
                // it.
                result = "ID_PolesRefSpeed_4_50";
                break;
            case PoleSpeedFrequencySelection.PSF_4_1800_60:
                result = "ID_PolesRefSpeed_4_60";
                break;
            case PoleSpeedFrequencySelection.PSF_4_1800_60_50HzPower:
                // A "_50HzPower" member adds a "P50" suffix, so PSF_4_1800_60_50HzPower gives
                // "ID_PolesRefSpeed_4_60P50" and stays distinct from plain PSF_4_1800_60, which
                // gives "ID_PolesRefSpeed_4_60".
                result = "ID_PolesRefSpeed_4_60P50";
                break;
            case PoleSpeedFrequencySelection.PSF_4_2610_87:
                result = "ID_PolesRefSpeed_4_87";
                break;
            case PoleSpeedFrequencySelection.PSF_4_3120_104:
                result = "ID_PolesRefSpeed_4_104";
                break;
            case PoleSpeedFrequencySelection.PSF_4_3120_104_87HzPower:
                // In the same way, an "_87HzPower" member adds "P87" after the 104 Hz frequency.
                result = "ID_PolesRefSpeed_4_104P87";
                break;

            // old psf-data (units with 2 poles)
            case PoleSpeedFrequencySelection.PSF_2_3000_50:
                result = "ID_PolesRefSpeed_2_50";
                break;
            case PoleSpeedFrequencySelection.PSF_2_3600_60:
                result = "ID_PolesRefSpeed_2_60";
                break;
            case PoleSpeedFrequencySelection.PSF_2_3600_60_50HzPower:
                result = "ID_PolesRefSpeed_2_60P50";
                break;
            case PoleSpeedFrequencySelection.PSF_2_5220_87:
                result = "ID_PolesRefSpeed_2_87";
                break;

            // old psf-data (units with 6 poles)
            case PoleSpeedFrequencySelection.PSF_6_1000_50:
                result = "ID_PolesRefSpeed_6_50";
                break;
            case PoleSpeedFrequencySelection.PSF_6_1740_87:
                result = "ID_PolesRefSpeed_6_87";
                break;
            case PoleSpeedFrequencySelection.PSF_6_1200_60:
                result = "ID_PolesRefSpeed_6_60";
                break;
            case PoleSpeedFrequencySelection.PSF_6_1200_60_50HzPower:
                result = "ID_PolesRefSpeed_6_60P50";
                break;
            case PoleSpeedFrequencySelection.PSF_6_2080_104:
                result = "ID_PolesRefSpeed_6_104";
                break;
            case PoleSpeedFrequencySelection.PSF_6_2080_104_87HzPower:
                result = "ID_PolesRefSpeed_6_104P87";
                break;

            // old psf-data (units with 8 poles)
            case PoleSpeedFrequencySelection.PSF_8_750_50:
                result = "ID_PolesRefSpeed_8_50";
                break;
            case PoleSpeedFrequencySelection.PSF_8_1305_87:
                result = "ID_PolesRefSpeed_8_87";
                break;
            case PoleSpeedFrequencySelection.PSF_8_900_60:
                result = "ID_PolesRefSpeed_8_60";
                break;
            case PoleSpeedFrequencySelection.PSF_8_900_60_50HzPower:
                result = "ID_PolesRefSpeed_8_60P50";
                break;
            case PoleSpeedFrequencySelection.PSF_8_1560_104:
                result = "ID_PolesRefSpeed_8_104";
                break;
            case PoleSpeedFrequencySelection.PSF_8_1560_104_87HzPower:
                result = "ID_PolesRefSpeed_8_104P87";
                break;

            // new psf-data (units with 6 poles)
            case PoleSpeedFrequencySelection.PSF_6_1500_75:
                // This is the same poles-and-frequency pattern with the "Sizer_ID_" prefix, so
                // PSF_6_1500_75 gives "Sizer_ID_PolesRefSpeed_6_75".
                result = "Sizer_ID_PolesRefSpeed_6_75";
                break;
            case PoleSpeedFrequencySelection.PSF_6_3000_150:
                result = "Sizer_ID_PolesRefSpeed_6_150";
                break;

            // new psf-data (units with 8 poles)
            case PoleSpeedFrequencySelection.PSF_8_1500_100:
                result = "Sizer_ID_PolesRefSpeed_8_100";
                break;
            case PoleSpeedFrequencySelection.PSF_8_3000_200:
                result = "Sizer_ID_PolesRefSpeed_8_200";
                break;

            // new psf-data (units with 6 poles)
            case PoleSpeedFrequencySelection.PSF_6_1800_90:
                // Keys stay unique only because each frequency within a pole count is different:
                // 90 and 180 here differ from 75 and 150 above. Two members with the same poles
                // and frequency would map to one key, because the speed is dropped.
                result = "Sizer_ID_PolesRefSpeed_6_90";
                break;
            case PoleSpeedFrequencySelection.PSF_6_3600_180:
                result = "Sizer_ID_PolesRefSpeed_6_180";
                break;

            // new psf-data (units with 8 poles)
            case PoleSpeedFrequencySelection.PSF_8_1800_120:
                result = "Sizer_ID_PolesRefSpeed_8_120";
                break;
            case PoleSpeedFrequencySelection.PSF_8_3600_240:
                result = "Sizer_ID_PolesRefSpeed_8_240";
                break;
        }

        // Returns "" for any value that no case matched.
        return result;
    }
}
