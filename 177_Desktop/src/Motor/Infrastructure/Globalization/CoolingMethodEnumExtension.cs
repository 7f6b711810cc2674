using Siemens.Sizer.Shared.Motor.DomainModel.Enums;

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
            case CoolingMethod.None:
                result = "ID_Any";
                break;
            case CoolingMethod.ForcedVentilation:
                result = "ID_ForcedVentilation";
                break;
            case CoolingMethod.SelfVentilation:
                result = "ID_SelfVentilation";
                break;
            case CoolingMethod.WaterCooling:
                result = "ID_WaterCooling";
                break;
            case CoolingMethod.SelfCooling:
                result = "ID_SelfCooling";
                break;
            case CoolingMethod.OpenCircuitVentilation:
                result = "ID_OpenCircuitVentilation";
                break;

            // not available
            case CoolingMethod.ForcedVentilationNotAvailable:
                result = "ID_ForcedVentilation (no product available)";
                break;
            case CoolingMethod.SelfVentilationNotAvailable:
                result = "ID_SelfVentilation (no product available)";
                break;
            case CoolingMethod.WaterCoolingNotAvailable:
                result = "ID_WaterCooling (no product available)";
                break;
            case CoolingMethod.SelfCoolingNotAvailable:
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
        var result = CoolingMethod.None;
        switch (coolingMethod)
        {
            // available
            case CoolingMethod.ForcedVentilation:
                return CoolingMethod.ForcedVentilationNotAvailable;
            case CoolingMethod.SelfVentilation:
                return CoolingMethod.SelfVentilationNotAvailable;
            case CoolingMethod.WaterCooling:
                return CoolingMethod.WaterCoolingNotAvailable;
            case CoolingMethod.SelfCooling:
                return CoolingMethod.SelfCoolingNotAvailable;
            case CoolingMethod.OpenCircuitVentilation:
                return CoolingMethod.OpenCircuitVentilationNotAvailable;
        }

        return result;
    }
}
