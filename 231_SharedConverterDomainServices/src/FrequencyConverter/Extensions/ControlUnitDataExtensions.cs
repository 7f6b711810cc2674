/*
 * Builds a display name for a control unit by joining a type-dependent prefix to its name, so an
 * integrated unit named Drive1 becomes "CUI - Drive1".
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.Converter.DomainServices.FrequencyConverter.Extensions;

public static class ControlUnitDataExtensions
{
    public static string GetFullName(this ControlUnitData cuData)
    {
        return cuData.GetPrefix() + " - " + cuData.Name;
    }

    private static string GetPrefix(this ControlUnitData cuData)
    {
        if (cuData.ControlUnitType == ControlUnitType.Integrated)
        {
            return "CUI";
        }

        // The integrated check runs first, so an integrated type gets CUI whatever IsNxModule
        // says. Any type matching neither check falls back to CU.
        if (cuData.ControlUnitType.IsNxModule())
        {
            return "NX";
        }

        return "CU";
    }
}
