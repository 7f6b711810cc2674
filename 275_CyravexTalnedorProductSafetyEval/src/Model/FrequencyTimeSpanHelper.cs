/*
 * Extension methods that link the FrequencyTimeSpan enum to localisation text IDs and to concrete
 * TimeSpan lengths. A month is counted as 30 days and a year as 365. The reverse conversion only
 * recognises those exact lengths, so only the five defined periods and None map back to
 * themselves.
 */
using System;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public static class FrequencyTimeSpanHelper
{
    private const string SafetyEvaluationTimeSpanNoneTextId = "SafetyEvaluation.SafetyValues.TimeSpan.None";
    private const string SafetyEvaluationTimeSpanHourTextId = "SafetyEvaluation.SafetyValues.TimeSpan.Hour";
    private const string SafetyEvaluationTimeSpanDayTextId = "SafetyEvaluation.SafetyValues.TimeSpan.Day";
    private const string SafetyEvaluationTimeSpanWeekTextId = "SafetyEvaluation.SafetyValues.TimeSpan.Week";
    private const string SafetyEvaluationTimeSpanMonthTextId = "SafetyEvaluation.SafetyValues.TimeSpan.Month";
    private const string SafetyEvaluationTimeSpanYearTextId = "SafetyEvaluation.SafetyValues.TimeSpan.Year";

    public static string GetTextId(this FrequencyTimeSpan frequencyTimeSpan)
    {
        // Any value outside the listed cases falls back to the Year text ID rather than None.
        return frequencyTimeSpan switch
        {
            FrequencyTimeSpan.None => SafetyEvaluationTimeSpanNoneTextId,
            FrequencyTimeSpan.Hour => SafetyEvaluationTimeSpanHourTextId,
            FrequencyTimeSpan.Day => SafetyEvaluationTimeSpanDayTextId,
            FrequencyTimeSpan.Week => SafetyEvaluationTimeSpanWeekTextId,
            FrequencyTimeSpan.Month => SafetyEvaluationTimeSpanMonthTextId,
            FrequencyTimeSpan.Year => SafetyEvaluationTimeSpanYearTextId,
            _ => SafetyEvaluationTimeSpanYearTextId
        };
    }

    public static TimeSpan ConvertToTimeSpan(this FrequencyTimeSpan frequencyTimeSpan)
    {
        // None and any unlisted value both map to TimeSpan.MaxValue.
        return frequencyTimeSpan switch
        {
            FrequencyTimeSpan.Hour => TimeSpan.FromHours(1),
            FrequencyTimeSpan.Day => TimeSpan.FromDays(1),
            FrequencyTimeSpan.Week => TimeSpan.FromDays(7),
            FrequencyTimeSpan.Month => TimeSpan.FromDays(30),
            FrequencyTimeSpan.Year => TimeSpan.FromDays(365),
            _ => TimeSpan.MaxValue // This could always be much bigger than the safety TimeSpan
        };
    }

    /// <summary>
    /// Matches are exact, so any length other than those five gives None. For example, 31 days or 2
    /// hours returns None. TimeSpan.MaxValue also returns None, which keeps the None round trip
    /// intact.
    /// </summary>
    public static FrequencyTimeSpan ConvertToFrequencyTimeSpan(this TimeSpan timeSpan)
    {
        if (timeSpan == TimeSpan.FromHours(1))
            return FrequencyTimeSpan.Hour;

        if (timeSpan == TimeSpan.FromDays(1))
            return FrequencyTimeSpan.Day;

        if (timeSpan == TimeSpan.FromDays(7))
            return FrequencyTimeSpan.Week;

        if (timeSpan == TimeSpan.FromDays(30))
            return FrequencyTimeSpan.Month;

        if (timeSpan == TimeSpan.FromDays(365))
            return FrequencyTimeSpan.Year;

        return FrequencyTimeSpan.None;
    }
}
