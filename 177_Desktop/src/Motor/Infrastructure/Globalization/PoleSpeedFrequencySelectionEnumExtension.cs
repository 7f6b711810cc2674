using Siemens.Sizer.Shared.Motor.DomainModel.Enums;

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
        // An unlisted value returns an empty string.
        var result = "";

        switch (selection)
        {
            // is needed as default value for idx properties in PoleSpeedFrequencySelectionCollection
            // cause in PSF-List, there is no value for none
            case PoleSpeedFrequencySelection.None:
                // This is a placeholder literal, not a text id, so a translation lookup on it is
                // not expected to find an entry.
                result = "<PoleSpeedFrequencySelection>";
                break;

            // old psf-data (units with 4 poles)
            case PoleSpeedFrequencySelection.RatedSpeed_50:
                // Each key encodes the pole count, then the frequency variant. For example,
                // RatedSpeed_60P50 gives ID_PolesRefSpeed_4_60P50, and the RatedSpeed_ values
                // without a pole prefix are the 4-pole set.
                result = "ID_PolesRefSpeed_4_50";
                break;
            case PoleSpeedFrequencySelection.RatedSpeed_60:
                result = "ID_PolesRefSpeed_4_60";
                break;
            case PoleSpeedFrequencySelection.RatedSpeed_60P50:
                result = "ID_PolesRefSpeed_4_60P50";
                break;
            case PoleSpeedFrequencySelection.RatedSpeed_87:
                result = "ID_PolesRefSpeed_4_87";
                break;
            case PoleSpeedFrequencySelection.RatedSpeed_104:
                result = "ID_PolesRefSpeed_4_104";
                break;
            case PoleSpeedFrequencySelection.RatedSpeed_104P87:
                result = "ID_PolesRefSpeed_4_104P87";
                break;

            // old psf-data (units with 2 poles)
            case PoleSpeedFrequencySelection.TwoPolesSpeed_50:
                result = "ID_PolesRefSpeed_2_50";
                break;
            case PoleSpeedFrequencySelection.TwoPolesSpeed_60:
                result = "ID_PolesRefSpeed_2_60";
                break;
            case PoleSpeedFrequencySelection.TwoPolesSpeed_60P50:
                result = "ID_PolesRefSpeed_2_60P50";
                break;
            case PoleSpeedFrequencySelection.TwoPolesSpeed_87:
                result = "ID_PolesRefSpeed_2_87";
                break;

            // old psf-data (units with 6 poles)
            case PoleSpeedFrequencySelection.SixPolesSpeed_50:
                result = "ID_PolesRefSpeed_6_50";
                break;
            case PoleSpeedFrequencySelection.SixPolesSpeed_87:
                result = "ID_PolesRefSpeed_6_87";
                break;
            case PoleSpeedFrequencySelection.SixPolesSpeed_60:
                result = "ID_PolesRefSpeed_6_60";
                break;
            case PoleSpeedFrequencySelection.SixPolesSpeed_60P50:
                result = "ID_PolesRefSpeed_6_60P50";
                break;
            case PoleSpeedFrequencySelection.SixPolesSpeed_104:
                result = "ID_PolesRefSpeed_6_104";
                break;
            case PoleSpeedFrequencySelection.SixPolesSpeed_104P87:
                result = "ID_PolesRefSpeed_6_104P87";
                break;

            // old psf-data (units with 8 poles)
            case PoleSpeedFrequencySelection.EightPolesSpeed_50:
                result = "ID_PolesRefSpeed_8_50";
                break;
            case PoleSpeedFrequencySelection.EightPolesSpeed_87:
                result = "ID_PolesRefSpeed_8_87";
                break;
            case PoleSpeedFrequencySelection.EightPolesSpeed_60:
                result = "ID_PolesRefSpeed_8_60";
                break;
            case PoleSpeedFrequencySelection.EightPolesSpeed_60P50:
                result = "ID_PolesRefSpeed_8_60P50";
                break;
            case PoleSpeedFrequencySelection.EightPolesSpeed_104:
                result = "ID_PolesRefSpeed_8_104";
                break;
            case PoleSpeedFrequencySelection.EightPolesSpeed_104P87:
                result = "ID_PolesRefSpeed_8_104P87";
                break;

            // new psf-data (units with 6 poles)
            case PoleSpeedFrequencySelection.SixPolesSpeed_RatedSpeed_75:
                // The newer data uses the Sizer_ key prefix with the value suffix taken from the
                // enum name, for example 6 poles and 75 gives Sizer_ID_PolesRefSpeed_6_75.
                result = "Sizer_ID_PolesRefSpeed_6_75";
                break;
            case PoleSpeedFrequencySelection.SixPolesSpeed_RatedSpeed_150:
                result = "Sizer_ID_PolesRefSpeed_6_150";
                break;

            // new psf-data (units with 8 poles)
            case PoleSpeedFrequencySelection.EightPolesSpeed_RatedSpeed_100:
                result = "Sizer_ID_PolesRefSpeed_8_100";
                break;
            case PoleSpeedFrequencySelection.EightPolesSpeed_RatedSpeed_200:
                result = "Sizer_ID_PolesRefSpeed_8_200";
                break;

            // new psf-data (units with 6 poles)
            case PoleSpeedFrequencySelection.SixPolesSpeed_RatedSpeed_90:
                result = "Sizer_ID_PolesRefSpeed_6_90";
                break;
            case PoleSpeedFrequencySelection.SixPolesSpeed_RatedSpeed_180:
                result = "Sizer_ID_PolesRefSpeed_6_180";
                break;

            // new psf-data (units with 8 poles)
            case PoleSpeedFrequencySelection.EightPolesSpeed_RatedSpeed_120:
                result = "Sizer_ID_PolesRefSpeed_8_120";
                break;
            case PoleSpeedFrequencySelection.EightPolesSpeed_RatedSpeed_240:
                result = "Sizer_ID_PolesRefSpeed_8_240";
                break;
        }

        return result;
    }
}
