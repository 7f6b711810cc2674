/*
 * Describes a voltage sensing module by order number, optional short options, series, name and
 * description. It adds optional dimensions and required electrical values: 24 V electronics
 * current, DriveCliq port rated current and power loss.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class VoltageSensingModuleDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string OrderNumber { get; set; } = null!;
    public string? ShortOptions { get; set; }
    public string SeriesName { get; set; } = null!;
    public string Name { get; set; } = null!;
    public string? ProductDescription { get; set; }

    /// <summary>
    /// Dimensions are nullable so unknown sizes stay null, whereas the three electrical values
    /// below are plain doubles that default to 0.
    /// </summary>
    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? Depth { get; set; }

    public double ElectronicsCurrentConsumption24V { get; set; }

    public double DriveCliqPortRatedCurrent { get; set; }
    public double PowerLoss { get; set; }
}
