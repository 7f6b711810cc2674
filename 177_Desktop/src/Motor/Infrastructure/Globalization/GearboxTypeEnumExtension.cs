using Siemens.Sizer.Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for GearboxType enum
/// </summary>
public static class GearboxTypeEnumExtension
{
    /// <summary>
    ///     Get the text id of a gearboxType enum
    /// </summary>
    /// <param name="gearboxType">The gearboxType enum to make the text from</param>
    /// <returns>The text id of the gear box type</returns>
    public static string GetTextId(this GearboxType gearboxType)
    {
        // An unlisted type returns an empty string.
        var result = "";
        switch (gearboxType)
        {
            case GearboxType.HelicalGearbox:
                result = "ID_HelicalGearbox";
                break;
            case GearboxType.ParallelShaftGearbox:
                result = "ID_ParallelShaftGearbox";
                break;
            case GearboxType.BevelGearbox:
                result = "ID_BevelGearbox";
                break;
            case GearboxType.HelicalWormGearbox:
                result = "ID_HelicalWormGearbox";
                break;
            case GearboxType.WormGearbox:
                result = "ID_WormGearbox";
                break;
            case GearboxType.CoolingTowerDrives:
                result = "ID_CoolingTowerDrives";
                break;
            case GearboxType.ElectrifiedMonorailSystem:
                result = "ID_ElectrifiedMonorailSystem";
                break;
        }

        return result;
    }

    /// <summary>
    ///     Get the text id of a gearboxType enum
    /// </summary>
    /// <param name="gearboxType">The gearboxType enum to make the text from</param>
    /// <returns>The text id of the shortcut key</returns>
    public static string GetTextId4Shortcut(this GearboxType gearboxType)
    {
        // Same mapping as GetTextId, with "_shortcut" appended to each key. A new gearbox type
        // must be added to both methods.
        var result = "";
        switch (gearboxType)
        {
            case GearboxType.HelicalGearbox:
                result = "ID_HelicalGearbox_shortcut";
                break;
            case GearboxType.ParallelShaftGearbox:
                result = "ID_ParallelShaftGearbox_shortcut";
                break;
            case GearboxType.BevelGearbox:
                result = "ID_BevelGearbox_shortcut";
                break;
            case GearboxType.HelicalWormGearbox:
                result = "ID_HelicalWormGearbox_shortcut";
                break;
            case GearboxType.WormGearbox:
                result = "ID_WormGearbox_shortcut";
                break;
            case GearboxType.CoolingTowerDrives:
                result = "ID_CoolingTowerDrives_shortcut";
                break;
            case GearboxType.ElectrifiedMonorailSystem:
                result = "ID_ElectrifiedMonorailSystem_shortcut";
                break;
        }

        return result;
    }
}
