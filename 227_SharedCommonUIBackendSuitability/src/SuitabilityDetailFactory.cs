/*
 * Builds suitability details by funnelling every convenience overload into one of the two detail
 * constructors. Missing parts become empty strings, or "n/a" in the description-only overload.
 * Numbers are converted to strings before the call. Apart from the six-argument overload, each one
 * ends in the five-argument constructor, so the tooltip always equals the limit text.
 */
using Siemens.Sizer.Significance;

namespace Shared.Common.UI.Backend.Suitability;

public class SuitabilityDetailFactory : ISuitabilityDetailFactory
{
    /// <summary>
    /// Placeholder shown for the actual value, limit and unit when only a description is given.
    /// </summary>
    private const string notAvailable = "n/a";

    public SuitabilityDetail CreateDetail(string description, string actual, string limit, string limitTooltip, string unit,
        DetailStatus status)
    {
        return new SuitabilityDetail(description, actual, limit, limitTooltip, unit, status);
    }

    public SuitabilityDetail CreateDetail(string description, string actual, string limit, string unit, DetailStatus status)
    {
        return new SuitabilityDetail(description, actual, limit, unit, status);
    }

    public SuitabilityDetail CreateDetail(string description, string actual, string unit, DetailStatus status)
    {
        // An empty limit also leaves the tooltip empty, because the tooltip is copied from the
        // limit.
        return CreateDetail(description, actual, string.Empty, unit, status);
    }

    public SuitabilityDetail CreateDetail(string description, DetailStatus status)
    {
        return CreateDetail(description, string.Empty, string.Empty, string.Empty, status);
    }

    public SuitabilityDetail CreateDetail(string description)
    {
        // Only a description is known, so every value reads "n/a" and the status is forced to
        // Irrelevant.
        return CreateDetail(description, notAvailable, notAvailable, notAvailable, DetailStatus.Irrelevant);
    }

    public SuitabilityDetail CreateDetail(string description, int actual, int limit, DetailStatus status)
    {
        // Example: actual 5 and limit 10 give ActualValue "5", LimitValue and LimitTooltip "10",
        // and an empty unit.
        return CreateDetail(description, actual.ToString(), limit.ToString(), string.Empty, status);
    }

    public SuitabilityDetail CreateDetail(string description, double actual, int limit, string unit, DetailStatus status)
    {
        // The actual value is formatted through SZDouble's ToString, while the limit uses plain
        // int formatting.
        return CreateDetail(description, new SZDouble(actual).ToString(), limit.ToString(), unit, status);
    }
}
