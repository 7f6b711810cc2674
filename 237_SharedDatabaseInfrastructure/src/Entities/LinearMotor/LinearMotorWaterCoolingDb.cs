/*
 * Holds the water-cooling data of a primary section for one order number. There are power cooler
 * values for every record and precision cooler values that may be null. PrimaryBasic links back to
 * the section that holds this record in WaterCooling.
 */
namespace Shared.Database.Infrastructure.Entities.LinearMotor;

public class LinearMotorWaterCoolingDb
{
    public string OrderNumber { get; set; }

    /// <summary>
    /// When this is false, the nullable precision cooler fields below can stay null.
    /// </summary>
    public bool PrecisionCoolerAvailable { get; set; }

    public double? MassPrecisionCooler { get; set; }

    public double? WidthWithPrecisionCooler { get; set; }

    public double? HeightWithPrecisionCooler { get; set; }

    // Cooling

    // Definition in Sinamics interne Datenbank (Rückkühler)

    public double CoolantTempRated { get; set; }

    // Definition in WEAT

    public double MaxDissipatedThermalOutputPowerCooler { get; set; }

    public double PressureDropPowerCooler { get; set; }

    public double FlowRatePowerCooler { get; set; }

    public double? MaxDissipatedThermalOutputPrecisionCooler { get; set; }

    public double? PressureDropPrecisionCooler { get; set; }

    public double? FlowRatePrecisionCooler { get; set; }

    /// <summary>
    /// Back reference to the section whose WaterCooling property holds this record.
    /// </summary>
    public LinearMotorPrimarySectionDb PrimaryBasic { get; set; }
}
