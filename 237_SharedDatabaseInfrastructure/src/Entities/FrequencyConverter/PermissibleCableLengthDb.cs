/*
 * Holds permissible cable lengths for one article number and line-voltage range. The lengths are
 * split by filter, output option, shielding and brake cores, with over-dimensioning factors at
 * 100, 150 and 200 m and limits per environment category. Every field except Id is nullable, so
 * any criterion or limit may be absent.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

using Shared.Database.Infrastructure.Entities;
using Shared.Database.Infrastructure.Enums;

public class PermissibleCableLengthDb : IAutoGenerateId
{
    public string? ArtNum { get; set; }
    public string? ArtNumAdd { get; set; }
    public int? LineVoltageMin { get; set; }
    public int? LineVoltageMax { get; set; }
    public int? InternalFilter { get; set; }
    public int? ExternalFilter { get; set; }
    
    public OutputOptionsDb? OutPutOptionsDb { get; set; }

    public bool? ShieldedCable { get; set; }
    public bool? HasBrakeCores { get; set; }
    public int? CableLengthMax { get; set; }
    public double? CableLengthMax100m_OverDimFactor_IRated { get; set; }
    public double? CableLengthMax100m_OverDimFactor_IMax { get; set; }
    public double? CableLengthMax150m_OverDimFactor_IRated { get; set; }
    public double? CableLengthMax150m_OverDimFactor_IMax { get; set; }
    public double? CableLengthMax200m_OverDimFactor_IRated { get; set; }
    public double? CableLengthMax200m_OverDimFactor_IMax { get; set; }
    public int? CableLength_2ndEnv_C3 { get; set; }
    public int? CableLength_2ndEnv_C2 { get; set; }
    public int? CableLength_1stEnv_C2 { get; set; }
    public int? CableLength_1stEnv_C1 { get; set; }
    public int Id { get; set; }
}
