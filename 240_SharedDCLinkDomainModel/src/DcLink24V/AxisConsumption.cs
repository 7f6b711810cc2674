namespace Shared.DCLink.DomainModel.DcLink24V;

using Siemens.Sizer.Significance;

/// <summary>
///     AxisConsumption
/// </summary>
public record AxisConsumption(
    string AxisId,
    SZDouble BrakeConsumption,
    SZDouble SmiConsumption,
    string OrderNumber,
    bool IsSmi);
