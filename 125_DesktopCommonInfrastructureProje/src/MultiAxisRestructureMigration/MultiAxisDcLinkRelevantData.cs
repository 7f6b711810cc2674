/*
 * Groups supply system, voltage values, drive type, certificates, ambient conditions and line
 * module into one record, which compares by value across all nine properties.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

public record MultiAxisDcLinkRelevantData
{
    public required StandardSupplySystem SupplySystem { get; set; }
    /// <summary>
    /// Being required, these nullable voltages must still appear in every object initializer,
    /// though null may be assigned explicitly.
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
