/*
 * Gives two text IDs for each SpeedRange value, a full label and a short label. Both methods use
 * the same four cases, and any other value gives an empty string.
 */
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

public static class SpeedRangeEnumExtension
{
    public static string GetTextId(this SpeedRange speedRange)
    {
        // Starts as empty and stays empty when no case matches, so callers get "" rather than an
        // exception or a placeholder.
        var id = "";
        switch (speedRange)
        {
            case SpeedRange.Any:
                id = "ID_Any";
                break;
            // The speed ratio is written into the ID, so OneToFive gives "ID_SpeedRange_1_5".
            case SpeedRange.OneToFive:
                id = "ID_SpeedRange_1_5";
                break;
            case SpeedRange.OneToTen:
                id = "ID_SpeedRange_1_10";
                break;
            case SpeedRange.OneToEightPointSeven:
                id = "ID_SpeedRange_1_87";
                break;
        }

        return id;
    }

    public static string GetShortTextId(this SpeedRange speedRange)
    {
        // Any gets the same "ID_Any" in both methods; the other values add "_Short" to the full
        // ID, so OneToTen gives "ID_SpeedRange_1_10_Short".
        var id = "";
        switch (speedRange)
        {
            case SpeedRange.Any:
                id = "ID_Any";
                break;
            case SpeedRange.OneToFive:
                id = "ID_SpeedRange_1_5_Short";
                break;
            case SpeedRange.OneToTen:
                id = "ID_SpeedRange_1_10_Short";
                break;
            case SpeedRange.OneToEightPointSeven:
                id = "ID_SpeedRange_1_87_Short";
                break;
        }

        return id;
    }
}
