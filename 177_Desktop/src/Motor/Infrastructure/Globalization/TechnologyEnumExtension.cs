/*
 * Maps MotorTechnology values to text IDs, with separate wording for geared and non-geared motors.
 * Both methods cover the same three values and return an empty string for any other value.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;


public static class TechnologyEnumExtension
{
    /// <summary>
    /// Falls back to string.Empty, not "&lt;unknown&gt;", so an unmapped value gives an empty text
    /// ID.
    /// </summary>
    public static string GetTextIdNonGeared(this MotorTechnology coolingMethod)
    {
        return coolingMethod switch
               {
                   MotorTechnology.Asynchronous => "ID_MotorTechnologyAsynchronous",
                   MotorTechnology.Synchron => "ID_MotorTechnologySynchronous",
                   MotorTechnology.Reluctance => "ID_MotorTechnologyReluctance",
                   _ => string.Empty,
               };
    }

    /// <summary>
    /// The same three values as the non-geared method, with "Geared" put after "ID_" in each ID.
    /// </summary>
    public static string GetTextIdGeared(this MotorTechnology coolingMethod)
    {
        return coolingMethod switch
               {
                   MotorTechnology.Asynchronous => "ID_GearedMotorTechnologyAsynchronous",
                   MotorTechnology.Synchron => "ID_GearedMotorTechnologySynchronous",
                   MotorTechnology.Reluctance => "ID_GearedMotorTechnologyReluctance",
                   _ => string.Empty,
               };
    }
}
