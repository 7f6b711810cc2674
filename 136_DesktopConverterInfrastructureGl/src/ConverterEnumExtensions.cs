/*
 * Maps several converter enum values to text id strings, and maps a cooling-method text id back to
 * its enum value. Each method is a stateless switch over fixed literals, so the methods can be
 * called in any order. Unmapped input is reported differently by each method. The
 * TypeOfConstruction, CombiSlotType and LoadType overloads return null, while the Configuration
 * and CoolingMethod overloads return an empty string and give UNKNOWN a placeholder text in angle
 * brackets. GetCoolingMethod reverses the CoolingMethod overload for its six non-UNKNOWN ids.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
namespace Desktop.Converter.Infrastructure.Globalization;

/// <summary>
/// Provide extension methods to enums
/// </summary>
public static class ConverterEnumExtensions
{
    /// <summary>
    /// Gets the text id for a given type of construction.
    /// </summary>
    /// <param name="typeOfConstruction">The type of construction.</param>
    /// <returns>The associated text id, or null if not found.</returns>
    public static string? GetTextId(this TypeOfConstruction typeOfConstruction)
    {
        // Values without a case fall through to the null return below, so a newly added enum
        // member yields null until a case is added here.
        switch (typeOfConstruction)
        {
            case TypeOfConstruction.Booksize:
                return "ID_TypeOfConstruction_Booksize";

            case TypeOfConstruction.BooksizeCompact:
                return "ID_TypeOfConstruction_BooksizeCompact";

            case TypeOfConstruction.Chassis:
                return "ID_TypeOfConstruction_Chassis";

            case TypeOfConstruction.Chassis_2:
                return "ID_TypeOfConstruction_Chassis_2";

            case TypeOfConstruction.Combi:
                return "ID_TypeOfConstruction_Combi";

            case TypeOfConstruction.Masterdrives:
                return "ID_TypeOfConstruction_Masterdrives";
        }

        return null;
    }

    public static string? GetTextId(this CombiSlotType combiSlotType)
    {
        // The discard arm returns null for any slot type not listed, including values cast from
        // out-of-range integers.
        return combiSlotType switch
        {
            CombiSlotType.Spindle => "Sizer_ID_LineModule_Combi_Spindle_Label",
            CombiSlotType.Feed1 => "Sizer_ID_LineModule_Combi_Feed1_Label",
            CombiSlotType.Feed2 => "Sizer_ID_LineModule_Combi_Feed2_Label",
            CombiSlotType.Feed3 => "Sizer_ID_LineModule_Combi_Feed3_Label",
            CombiSlotType.Expansion1 => "Sizer_ID_LineModule_Combi_Expansion1_Label",
            CombiSlotType.Expansion2 => "Sizer_ID_LineModule_Combi_Expansion2_Label",
            _ => null
        };
    }

    public static string? GetTextId(this LoadType loadType)
    {
        // The id drops the "_Type" suffix of the member name, e.g. LoadType.C_Type gives
        // "ID_LoadType_C", so ids can't be derived from member names.
        return loadType switch
        {
            LoadType.Normal => "ID_LoadType_Normal",
            LoadType.C_Type => "ID_LoadType_C",
            LoadType.D_Type => "ID_LoadType_D",
            _ => null
        };
    }

    public static string GetTextId(this Configuration configuration)
    {
        // Starts empty so values with no case return "" rather than null; a caller checking only
        // for null will not notice an unmapped value.
        string configurationTextId = "";
        switch (configuration)
        {
            case Configuration.UNKNOWN:
                // UNKNOWN returns a bracketed placeholder rather than an id.
                configurationTextId = "<Configuration>";
                break;
            case Configuration.CabinetUnit:
                configurationTextId = "ID_CabinetUnit";
                break;
            case Configuration.InstallationDevice:
                configurationTextId = "ID_InstallationDevice";
                break;
            case Configuration.MotorIntegrated:
                configurationTextId = "ID_MotorIntegrated";
                break;
            case Configuration.DistributedNotMotorIntegrated:
                // The id says Decentralized while the member says Distributed; the text must stay
                // exactly as written for the lookup to match.
                configurationTextId = "ID_DecentralizedNotMotorIntegrated";
                break;
        }

        return configurationTextId;
    }

    public static string GetTextId(this CoolingMethod coolingMethod)
    {
        // Uses the same empty-string default as the Configuration overload, so unlisted values
        // return "".
        string coolingMethodId = "";
        switch (coolingMethod)
        {
            case CoolingMethod.UNKNOWN:
                coolingMethodId = "<Cooling method>";
                break;
            case CoolingMethod.WaterCooling:
                coolingMethodId = "ID_WaterCooling";
                break;
            case CoolingMethod.WaterCooledColdPlate:
                coolingMethodId = "ID_WaterCooledColdPlate";
                break;
            case CoolingMethod.AirCooled:
                coolingMethodId = "ID_AirCooled";
                break;
            case CoolingMethod.AirCooledPushThrough:
                coolingMethodId = "ID_AirCooledPushThrough";
                break;
            case CoolingMethod.SelfVentilated:
                coolingMethodId = "ID_SelfVentilation";
                break;
            case CoolingMethod.Liquid:
                // Only this id carries the "Sizer_" prefix; GetCoolingMethod matches the same
                // literal, so the two must change together.
                coolingMethodId = "Sizer_ID_LiquidCooled";
                break;
        }

        return coolingMethodId;
    }
    public static CoolingMethod GetCoolingMethod(this string coolingMethod)
    {
        // Any string not matched below, including null, "" and the "<Cooling method>" placeholder,
        // maps to UNKNOWN. Matching is exact and case-sensitive, so "id_aircooled" gives UNKNOWN.
        // Round trip: CoolingMethod.AirCooled.GetTextId() gives "ID_AirCooled", which maps back to
        // AirCooled here.
        CoolingMethod coolingMethodValue = CoolingMethod.UNKNOWN;
        switch (coolingMethod)
        {
            case "ID_WaterCooling":
                coolingMethodValue = CoolingMethod.WaterCooling;
                break;
            case "ID_WaterCooledColdPlate":
                coolingMethodValue = CoolingMethod.WaterCooledColdPlate;
                break;
            case "ID_AirCooled":
                coolingMethodValue = CoolingMethod.AirCooled;
                break;
            case "ID_AirCooledPushThrough":
                coolingMethodValue = CoolingMethod.AirCooledPushThrough;
                break;
            case "ID_SelfVentilation":
                coolingMethodValue = CoolingMethod.SelfVentilated;
                break;
            case "Sizer_ID_LiquidCooled":
                coolingMethodValue = CoolingMethod.Liquid;
                break;
        }

        return coolingMethodValue;
    }
}
