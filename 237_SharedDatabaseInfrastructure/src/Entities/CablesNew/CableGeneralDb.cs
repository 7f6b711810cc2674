/*
 * Groups the descriptive and length data shared by several cable entities, which hold it through
 * their CableGeneral property.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class CableGeneralDb
{
    public string? Description { get; set; }
    public bool IsSiemens { get; set; }
    public string? Manufacturer { get; set; }
    public bool IsTrailable { get; set; }
    public string? CoresDescription { get; set; }

    public double? FixLength { get; set; }

    /// <summary>
    /// All three range values are nullable and nothing here ties them to FixLength, so a row may
    /// carry a fixed length, a variable range, both or neither.
    /// </summary>
    public double? VarLengthMin { get; set; }
    public double? VarLengthMax { get; set; }
    public double? VarLengthStepWidth { get; set; }

    /// <summary>
    /// Nullable, unlike IsSpeedConnect and IsTrailable, so a missing value stays distinct from
    /// false.
    /// </summary>
    public bool? IsCableDrum { get; set; }
    public bool IsSpeedConnect { get; set; }
    public PreAssemblingTypeDb PreAssemblingType { get; set; }
    public string? ConnectorMotorSide { get; set; }

    public string? ConnectorInverterSide { get; set; }
}
