/*
 * Translates a PoleSpeedFrequencySelection into the two numbers other code needs from it: the pole
 * count and a motor frequency value. Both methods start from null and fill it through a switch
 * with grouped cases, so a selection that matches no case, such as an undefined integer cast to
 * the enum, comes back as null rather than throwing. The pole count is the first number in the
 * enum name. The frequency is usually the last number in the name, but the 50HzPower and 87HzPower
 * variants return separate code values instead.
 * WindingsSelectionEnumExtension.GetDefaultValue_deprecated matches those exact codes, next to 60
 * and 104.
 */
namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// The extension class for enum <see cref="PoleSpeedFrequencySelection"/>
/// </summary>
public static class PoleSpeedFrequencySelectionEnumExtension
{
    /// <summary>
    ///  Gets the number of poles.
    /// </summary>
    /// <param name="selection">The <see cref="PoleSpeedFrequencySelection"/> instance.</param>
    public static long? GetNumberOfPolesFromEnum(this PoleSpeedFrequencySelection selection)
    {
        // Stays null unless a case below matches, so callers must handle a missing pole count.
        long? poleNumber = null;

        // Cases are grouped by the first number in the enum name, and that number is the result;
        // e.g. PSF_6_1740_87 falls into the 6-pole group and gives 6.
        switch (selection)
        {
            case PoleSpeedFrequencySelection.PSF_4_1500_50:
            case PoleSpeedFrequencySelection.PSF_4_1800_60:
            case PoleSpeedFrequencySelection.PSF_4_1800_60_50HzPower:
            case PoleSpeedFrequencySelection.PSF_4_2610_87:
            case PoleSpeedFrequencySelection.PSF_4_3120_104:
            case PoleSpeedFrequencySelection.PSF_4_3120_104_87HzPower:
                // All six 4-pole selections land here, including the 50HzPower and 87HzPower
                // variants, which share the pole count of their base selection.
                poleNumber = 4;
                break;
            case PoleSpeedFrequencySelection.PSF_2_3000_50:
            case PoleSpeedFrequencySelection.PSF_2_3600_60:
            case PoleSpeedFrequencySelection.PSF_2_3600_60_50HzPower:
            case PoleSpeedFrequencySelection.PSF_2_5220_87:
                // Only four 2-pole selections exist, and none of them has a 104 or power variant
                // beyond 60_50HzPower.
                poleNumber = 2;
                break;
            // The 6-pole group has ten members, including PSF_6_1500_75, PSF_6_3000_150,
            // PSF_6_1800_90 and PSF_6_3600_180, which have no 2-pole or 4-pole counterpart.
            case PoleSpeedFrequencySelection.PSF_6_1000_50:
            case PoleSpeedFrequencySelection.PSF_6_1740_87:
            case PoleSpeedFrequencySelection.PSF_6_1200_60:
            case PoleSpeedFrequencySelection.PSF_6_1200_60_50HzPower:
            case PoleSpeedFrequencySelection.PSF_6_2080_104:
            case PoleSpeedFrequencySelection.PSF_6_2080_104_87HzPower:
            case PoleSpeedFrequencySelection.PSF_6_1500_75:
            case PoleSpeedFrequencySelection.PSF_6_3000_150:
            case PoleSpeedFrequencySelection.PSF_6_1800_90:
            case PoleSpeedFrequencySelection.PSF_6_3600_180:
                poleNumber = 6;
                break;
            case PoleSpeedFrequencySelection.PSF_8_750_50:
            case PoleSpeedFrequencySelection.PSF_8_1305_87:
            case PoleSpeedFrequencySelection.PSF_8_900_60:
            case PoleSpeedFrequencySelection.PSF_8_900_60_50HzPower:
            case PoleSpeedFrequencySelection.PSF_8_1560_104:
            case PoleSpeedFrequencySelection.PSF_8_1560_104_87HzPower:
            case PoleSpeedFrequencySelection.PSF_8_1500_100:
            case PoleSpeedFrequencySelection.PSF_8_3000_200:
            case PoleSpeedFrequencySelection.PSF_8_1800_120:
            case PoleSpeedFrequencySelection.PSF_8_3600_240:
                // The 8-pole group mirrors the 6-pole one with ten members, among them
                // PSF_8_1500_100, PSF_8_3000_200, PSF_8_1800_120 and PSF_8_3600_240.
                poleNumber = 8;
                break;
        }

        // Each of the thirty values listed in GetAllValues hits one of the four groups, so null
        // only comes back for a value outside that list.
        return poleNumber;
    }

    /// <summary>
    ///  Gets the power supply frequency.
    /// </summary>
    /// <param name="selection">The <see cref="PoleSpeedFrequencySelection"/> instance.</param>
    public static int? GetMotorFrequencySelection(this PoleSpeedFrequencySelection selection)
    {
        // Null unless a case matches; unlike the pole count, this result is keyed on the last
        // number in the enum name.
        int? motorFrequency = null;

        // Example: PSF_8_1305_87 yields 87, while PSF_8_900_60_50HzPower yields 6050 and not 60.
        switch (selection)
        {
            case PoleSpeedFrequencySelection.PSF_4_1500_50:
            case PoleSpeedFrequencySelection.PSF_2_3000_50:
            case PoleSpeedFrequencySelection.PSF_6_1000_50:
            case PoleSpeedFrequencySelection.PSF_8_750_50:
                motorFrequency = 50;
                break;
            // The 75, 100, 90 and 120 cases each hold a single selection, and each returns the
            // number that closes its name.
            case PoleSpeedFrequencySelection.PSF_6_1500_75:
                motorFrequency = 75;
                break;
            case PoleSpeedFrequencySelection.PSF_8_1500_100:
                motorFrequency = 100;
                break;
            case PoleSpeedFrequencySelection.PSF_6_1800_90:
                motorFrequency = 90;
                break;
            case PoleSpeedFrequencySelection.PSF_8_1800_120:
                motorFrequency = 120;
                break;
            case PoleSpeedFrequencySelection.PSF_4_1800_60:
            case PoleSpeedFrequencySelection.PSF_2_3600_60:
            case PoleSpeedFrequencySelection.PSF_6_1200_60:
            case PoleSpeedFrequencySelection.PSF_8_900_60:
                motorFrequency = 60;
                break;
            // The 50HzPower variants do not return 60. They return 6050, a separate code that
            // callers must compare by exact value.
            case PoleSpeedFrequencySelection.PSF_4_1800_60_50HzPower:
            case PoleSpeedFrequencySelection.PSF_2_3600_60_50HzPower:
            case PoleSpeedFrequencySelection.PSF_6_1200_60_50HzPower:
            case PoleSpeedFrequencySelection.PSF_8_900_60_50HzPower:
                motorFrequency = 6050;
                break;
            // All four pole counts have an 87 selection, so this group has four members.
            case PoleSpeedFrequencySelection.PSF_4_2610_87:
            case PoleSpeedFrequencySelection.PSF_2_5220_87:
            case PoleSpeedFrequencySelection.PSF_6_1740_87:
            case PoleSpeedFrequencySelection.PSF_8_1305_87:
                motorFrequency = 87;
                break;
            // Only three 104 selections exist, for 4, 6 and 8 poles; there is no 2-pole one.
            case PoleSpeedFrequencySelection.PSF_4_3120_104:
            case PoleSpeedFrequencySelection.PSF_6_2080_104:
            case PoleSpeedFrequencySelection.PSF_8_1560_104:
                motorFrequency = 104;
                break;
            case PoleSpeedFrequencySelection.PSF_6_3000_150:
                motorFrequency = 150;
                break;
            case PoleSpeedFrequencySelection.PSF_8_3000_200:
                motorFrequency = 200;
                break;
            case PoleSpeedFrequencySelection.PSF_6_3600_180:
                motorFrequency = 180;
                break;
            case PoleSpeedFrequencySelection.PSF_8_3600_240:
                motorFrequency = 240;
                break;
            case PoleSpeedFrequencySelection.PSF_4_3120_104_87HzPower:
            case PoleSpeedFrequencySelection.PSF_6_2080_104_87HzPower:
            case PoleSpeedFrequencySelection.PSF_8_1560_104_87HzPower:
                // The 87HzPower variants return 1087 rather than 104, so a check for 104 alone
                // will not match them.
                motorFrequency = 1087;
                break;
        }

        // Every value listed in GetAllValues gets a non-null result here.
        return motorFrequency;
    }

    /// <summary>
    /// Gets all the enum values.
    /// </summary>
    public static IReadOnlyList<PoleSpeedFrequencySelection> GetAllValues() => new List<PoleSpeedFrequencySelection>()
    {
        PoleSpeedFrequencySelection.PSF_2_3000_50,
        PoleSpeedFrequencySelection.PSF_2_3600_60,
        PoleSpeedFrequencySelection.PSF_2_3600_60_50HzPower,
        PoleSpeedFrequencySelection.PSF_2_5220_87,
        PoleSpeedFrequencySelection.PSF_4_1500_50,
        PoleSpeedFrequencySelection.PSF_4_1800_60,
        PoleSpeedFrequencySelection.PSF_4_1800_60_50HzPower,
        PoleSpeedFrequencySelection.PSF_4_2610_87,
        PoleSpeedFrequencySelection.PSF_4_3120_104,
        PoleSpeedFrequencySelection.PSF_4_3120_104_87HzPower,
        PoleSpeedFrequencySelection.PSF_6_1000_50,
        PoleSpeedFrequencySelection.PSF_6_1740_87,
        PoleSpeedFrequencySelection.PSF_6_1200_60,
        PoleSpeedFrequencySelection.PSF_6_1200_60_50HzPower,
        PoleSpeedFrequencySelection.PSF_6_2080_104,
        PoleSpeedFrequencySelection.PSF_6_2080_104_87HzPower,
        PoleSpeedFrequencySelection.PSF_8_750_50,
        PoleSpeedFrequencySelection.PSF_8_1305_87,
        PoleSpeedFrequencySelection.PSF_8_900_60,
        PoleSpeedFrequencySelection.PSF_8_900_60_50HzPower,
        PoleSpeedFrequencySelection.PSF_8_1560_104,
        PoleSpeedFrequencySelection.PSF_8_1560_104_87HzPower,
        PoleSpeedFrequencySelection.PSF_6_1500_75,
        PoleSpeedFrequencySelection.PSF_6_3000_150,
        PoleSpeedFrequencySelection.PSF_8_1500_100,
        PoleSpeedFrequencySelection.PSF_8_3000_200,
        PoleSpeedFrequencySelection.PSF_6_1800_90,
        PoleSpeedFrequencySelection.PSF_6_3600_180,
        PoleSpeedFrequencySelection.PSF_8_1800_120,
        PoleSpeedFrequencySelection.PSF_8_3600_240,
    };
}
