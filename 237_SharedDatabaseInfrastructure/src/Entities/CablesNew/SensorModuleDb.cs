/*
 * Describes a sensor module article by order number, series and description, with Name reusing the
 * AddArticleTypeDb enum. The 24 V adapter flag, the current consumptions and the dimensions are
 * all nullable, so missing data stays null.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class SensorModuleDb
{
    public AddArticleTypeDb Name { get; set; }
    public string SeriesName { get; set; } = null!;
    public string ProductDescription { get; set; } = null!;
    public string OrderNumber { get; set; } = null!;
    public bool? Has24VAdapter { get; set; }
    public double? ElectronicsCurrentConsumption24V { get; set; }
    public double? CurrentConsumptionWithEncoder { get; set; }
    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? Depth { get; set; }
}
