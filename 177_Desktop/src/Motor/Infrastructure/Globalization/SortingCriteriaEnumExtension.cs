/*
 * Maps each SortingCriteria option to the text ID for its label in the UI.
 */
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

public static class SortingCriteriaEnumExtension
{
    public static string GetTextId(this SortingCriteria sortingCriteria)
    {
        // The switch matches by value, so a new enum member with no arm falls through to
        // "<unknown>" and shows that literal. IDs do not always repeat the member name:
        // GearboxSize maps to "ID_SortingCriteria_GearSize".
        return sortingCriteria switch
        {
            SortingCriteria.RatedTorque => "ID_SortingCriteria_Rated_Torque",
            SortingCriteria.StaticTorque => "ID_SortingCriteria_Static_Torque",
            SortingCriteria.RatedPower => "ID_SortingCriteria_Rated_Power",
            SortingCriteria.MotorSize => "ID_SortingCriteria_MotorSize",
            SortingCriteria.GearboxSize => "ID_SortingCriteria_GearSize",
            SortingCriteria.PowerDensity => "ID_SortingCriteria_PowerDensity",
            SortingCriteria.RatedForce => "ID_SortingCriteria_Rated_Force",
            SortingCriteria.StaticForce => "ID_SortingCriteria_Static_Force",
            _ => "<unknown>"
        };
    }
}
