/*
 * Describes one converter series. It holds descriptions, multi-axis and DC-link support,
 * certificates and a ProductOrder used for sorting. It also holds a set of optional Rating_
 * values, and Combinations lists the power module and control unit pairs that belong to this
 * series.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.PortfolioSelection;

public class FreqConvSeriesDb
{
    public FreqConvSeriesDb()
    {
        // Combinations starts empty, so a new series can take combination rows without a null
        // check.
        this.Combinations = new List<FreqConvCombinationDb>();
    }

    public int Id { get; set; }

    public string? Description { get; set; }

    public string? DescriptionShort { get; set; }

    public bool MultiAxisSupported { get; set; }

    public bool DcLinkSupported { get; set; }

    public ProductCertificateDb? Certificates { get; set; }

    public int ProductOrder { get; set; }

    public IList<FreqConvCombinationDb> Combinations { get; set; }

    /// <summary>
    /// All Rating_ properties are nullable, so any of them can be left unset for a series.
    /// </summary>
    public string? Rating_Overload { get; set; }

    public string? Rating_EMVCategory { get; set; }

    public bool? Rating_Profisafe { get; set; }

    public bool? Rating_ExternalMotorSupported { get; set; }

    public int? Rating_CabelLengthBaseType { get; set; }

    public string? Rating_NumberOfCables { get; set; }

    public bool? Rating_ExternalEncoderSupported { get; set; }

    public double? Rating_FastestCurrentControllerSamplingTime { get; set; }

    public int? Rating_Price { get; set; }
}
