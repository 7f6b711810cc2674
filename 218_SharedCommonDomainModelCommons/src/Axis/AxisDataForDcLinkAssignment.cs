/*
 * Holds the axis data that a DC link assignment reads: supply system, voltages, drive type,
 * certificates, ambient conditions and line module.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons.Axis;

public sealed record AxisDataForDcLinkAssignment
{
    public required StandardSupplySystem SupplySystem { get; set; }
    /// <summary>
    /// The nullable voltages are still required, so every initializer must set them, even if only
    /// to null.
    /// </summary>
    public required double? DcLinkVoltage { get; set; }
    public required double? MinSupplyVoltage { get; set; }
    public required double? CalculatedMinUndervoltage { get; set; }
    public required bool ShortTermFluctoationEnabled { get; set; }
    public required AxisDriveType AxisDriveType { get; set; }
    public required ProductCertificates ProductCertificates { get; set; }
    public required AmbientConditions AmbientConditions { get; set; }
    public required LineModule LineModule { get; set; }
}
