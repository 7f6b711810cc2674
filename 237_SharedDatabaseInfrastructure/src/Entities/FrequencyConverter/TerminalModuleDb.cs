/*
 * Describes one terminal module: names, dimensions, 24 V consumption, losses and counts of each
 * kind of socket. It declares no Id and does not implement IAutoGenerateId.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class TerminalModuleDb
{
    public string? Name { get; set; }
    public string OrderNumber { get; set; } = null!;
    public string? ShortOptions { get; set; }
    public string? SeriesName { get; set; }
    public string? Type { get; set; }
    public string? ProductDescription { get; set; }
    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? Depth { get; set; }
    public int TemperatureSensorInputs { get; set; }
    public double? ElectronicsCurrentConsumption24V { get; set; }
    public double? PowerLoss { get; set; }
    public int DISockets { get; set; }
    public int DOSockets { get; set; }
    public int DIOSockets { get; set; }
    public int AISockets { get; set; }
    public int AOSockets { get; set; }
    public int FDISockets { get; set; }
    public int FDOSockets { get; set; }

    /// <summary>
    /// The collection expression starts this as an empty, mutable list, so callers can add
    /// combinations without a null check.
    /// </summary>
    public IList<ControlUnitCombinationDb> CuCombinations { get; set; } = [];
}
