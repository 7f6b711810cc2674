/*
 * Holds one immutable line of suitability information for display: a description text id, actual
 * and limit values, a unit and a status. All values are set once through either constructor and
 * are exposed read-only. The shorter constructor reuses the limit text as the tooltip.
 */
namespace Shared.Common.UI.Backend.Suitability;

public sealed class SuitabilityDetail
{
    public DetailStatus Status { get; }

    public string DescriptionTextId { get; }

    public string ActualValue { get; }

    public string LimitValue { get; }

    public string LimitTooltip { get; }

    public string Unit { get; }

    public SuitabilityDetail(
        string descriptionTextId,
        string actualValue,
        string limitValue,
        string unit,
        DetailStatus status)
    {
        DescriptionTextId = descriptionTextId;
        ActualValue = actualValue;
        LimitValue = limitValue;
        // Without a separate tooltip argument, the tooltip repeats the limit, so both show the
        // same text.
        LimitTooltip = limitValue;
        Unit = unit;
        Status = status;
    }

    public SuitabilityDetail(
        string descriptionTextId,
        string actualValue,
        string limitValue,
        string limitTooltip,
        string unit,
        DetailStatus status)
    {
        DescriptionTextId = descriptionTextId;
        ActualValue = actualValue;
        LimitValue = limitValue;
        LimitTooltip = limitTooltip;
        Unit = unit;
        Status = status;
    }
}
