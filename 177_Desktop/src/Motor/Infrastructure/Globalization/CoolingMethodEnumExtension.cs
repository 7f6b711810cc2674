using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for CoolingMethod enum
/// </summary>
public static class CoolingMethodEnumExtension
{
    /// <summary>
    ///     Get the text id of a coolingMethod enum
    /// </summary>
    /// <param name="coolingMethod">The coolingMethod enum to make the text from</param>
    /// <returns>The text id of the cooling method</returns>
    public static string GetTextId(this CoolingMethod coolingMethod)
    {
        // Values without a case return an empty string.
        var result = "";
        switch (coolingMethod)
        {
            // None maps to the generic ID_Any key, the same one used for "any" in other enums.
            case CoolingMethod.UNKNOWN:
                result = "ID_Any";
                break;
            case CoolingMethod.ForceVentilated:
                result = "ID_ForcedVentilation";
                break;
            case CoolingMethod.SelfVentilated:
                result = "ID_SelfVentilation";
                break;
            case CoolingMethod.WaterCooling:
                result = "ID_WaterCooling";
                break;
            case CoolingMethod.NaturalCooling:
                result = "ID_SelfCooling";
                break;
            case CoolingMethod.OpenCircuitVentilation:
                result = "ID_OpenCircuitVentilation";
                break;

            // not available
            case CoolingMethod.ForceVentilatedNotAvailable:
                result = "ID_ForcedVentilation (no product available)";
                break;
            case CoolingMethod.SelfVentilatedNotAvailable:
                result = "ID_SelfVentilation (no product available)";
                break;
            case CoolingMethod.WaterCoolingNotAvailable:
                result = "ID_WaterCooling (no product available)";
                break;
            case CoolingMethod.NaturalCoolingNotAvailable:
                result = "ID_SelfCooling (no product available)";
                break;
            case CoolingMethod.OpenCircuitVentilationNotAvailable:
                result = "ID_OpenCircuitVentilation (no product available)";
                break;

        }
        return result;
    }


    /// <summary>
    /// Gets the corresponding 'not available' value for a given cooing method.
    /// </summary>
    /// <param name="coolingMethod">The cooling method ('available' value).</param>
    /// <returns>The 'not available' value for the given cooling method.</returns>
    public static CoolingMethod GetNotAvailableValue(this CoolingMethod coolingMethod)
    {
        // None is the result for every value without a pairing, including the NotAvailable values
        // themselves and None. Calling the method twice therefore gives None, not the NotAvailable
        // value.
        var result = CoolingMethod.UNKNOWN;
        switch (coolingMethod)
        {
            // available
            case CoolingMethod.ForceVentilated:
                return CoolingMethod.ForceVentilatedNotAvailable;
            case CoolingMethod.SelfVentilated:
                return CoolingMethod.SelfVentilatedNotAvailable;
            case CoolingMethod.WaterCooling:
                return CoolingMethod.WaterCoolingNotAvailable;
            case CoolingMethod.NaturalCooling:
                return CoolingMethod.NaturalCoolingNotAvailable;
            case CoolingMethod.OpenCircuitVentilation:
                return CoolingMethod.OpenCircuitVentilationNotAvailable;
        }

        return result;
    }
}
