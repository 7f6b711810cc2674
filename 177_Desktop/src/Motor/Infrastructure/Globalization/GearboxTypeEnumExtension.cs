using Shared.Motor.DomainModel.Enums;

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
            case GearboxType.Helical:
                result = "ID_HelicalGearbox";
                break;
            case GearboxType.ParallelShaft:
                result = "ID_ParallelShaftGearbox";
                break;
            case GearboxType.BevelHelical:
                result = "ID_BevelGearbox";
                break;
            case GearboxType.HelicalWorm:
                result = "ID_HelicalWormGearbox";
                break;
            case GearboxType.Worm:
                result = "ID_WormGearbox";
                break;
            case GearboxType.CoolingTower:
                result = "ID_CoolingTowerDrives";
                break;
            case GearboxType.ElectrifiedMonorail:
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
            case GearboxType.Helical:
                result = "ID_HelicalGearbox_shortcut";
                break;
            case GearboxType.ParallelShaft:
                result = "ID_ParallelShaftGearbox_shortcut";
                break;
            case GearboxType.BevelHelical:
                result = "ID_BevelGearbox_shortcut";
                break;
            case GearboxType.HelicalWorm:
                result = "ID_HelicalWormGearbox_shortcut";
                break;
            case GearboxType.Worm:
                result = "ID_WormGearbox_shortcut";
                break;
            case GearboxType.CoolingTower:
                result = "ID_CoolingTowerDrives_shortcut";
                break;
            case GearboxType.ElectrifiedMonorail:
                result = "ID_ElectrifiedMonorailSystem_shortcut";
                break;
        }

        return result;
    }
}
