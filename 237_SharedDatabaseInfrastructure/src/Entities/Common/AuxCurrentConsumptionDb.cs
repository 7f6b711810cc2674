/*
 * Abstract base for auxiliary current consumption rows: order number with optional short options,
 * an AuxTypeDb type, an optional rated current and a required maximum current.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Common;

public abstract class AuxCurrentConsumptionDb : IAutoGenerateId
{
    public int Id { get; set; }

    public string OrderNumber { get; set; } = null!;
    public string? ShortOptions { get; set; }
    public AuxTypeDb Type { get; set; }
    public double? RatedCurrent { get; set; }
    public double MaxCurrent { get; set; }
}
