/*
 * Five exposure frequencies ordered from most to least often, serialized as snake_case strings.
 * OncePerWeek sits at index 2, where the configurator's SIL FrequencyOfExposition has
 * MoreThanOnceInTwoWeeks.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum SafetyIntegrityLevelExposure
    {
        [EnumMember(Value = "once_per_hour")]
        OncePerHour,

        [EnumMember(Value = "once_per_day")]
        OncePerDay,

        [EnumMember(Value = "once_per_week")]
        OncePerWeek,

        [EnumMember(Value = "once_per_year")]
        OncePerYear,

        [EnumMember(Value = "less_than_once_per_year")]
        LessThanOncePerYear
    }
}
