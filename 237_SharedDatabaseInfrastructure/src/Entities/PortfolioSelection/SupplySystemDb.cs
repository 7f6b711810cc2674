/*
 * Holds a supply system as an integer voltage, phase count and frequency, plus
 * LowestSupplyVoltage.
 */
namespace Shared.Database.Infrastructure.Entities.PortfolioSelection;

public class SupplySystemDb
{
    public int Voltage { get; set; }

    public int Phases { get; set; }

    public int Frequency { get; set; }

    public int LowestSupplyVoltage { get; set; }
}
