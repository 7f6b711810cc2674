/*
 * DC link settings for one converter order number and short options within a series; every setting
 * is nullable, so null means not recorded rather than false or 0.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class DcLinkDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }

    public int SeriesId { get; set; }
    public bool? DcLinkSupport { get; set; }
    public bool? LowVoltageFrameSizeRestriction { get; set; }
    public bool? CommonAcLinkUsage { get; set; }
    public int? NumberOfAssignedFCs { get; set; }
    public bool? ExternalBrakingResistor { get; set; }
    public int? DcLinkLogicalGroup { get; set; }
}
