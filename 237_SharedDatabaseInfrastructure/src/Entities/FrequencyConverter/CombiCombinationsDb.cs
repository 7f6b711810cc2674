/*
 * Record keyed by order number and short options with no Id, holding four string slots, CombiMM1
 * to CombiMM4, and three ExtMM_ limits: maximum current, maximum axes count and construction
 * flags.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class CombiCombinationsDb
{
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }
    public string CombiMM1 { get; set; }
    public string CombiMM2 { get; set; }
    public string CombiMM3 { get; set; }
    public string CombiMM4 { get; set; }
    public double ExtMM_MaxCurrent { get; set; }
    public int ExtMM_MaxAxesCount { get; set; }
    public TypeOfConstructionFlagDb ExtMM_TypeOfConstruction { get; set; }

}
