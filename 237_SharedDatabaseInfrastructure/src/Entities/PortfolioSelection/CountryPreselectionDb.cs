/*
 * Holds one country's name with a standard supply system and its certificates, and each of these
 * may be null.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.PortfolioSelection;

public class CountryPreselectionDb : IAutoGenerateId
{
    public int Id { get; set; }

    public string? CountryName { get; set; }

    public SupplySystemDb? StandardSupplySystem { get; set; }

    public ProductCertificateDb? Certificates { get; set; }
}
