/*
 * Rating data for one braking resistor with a string Id and no IAutoGenerateId; the power, timing
 * and resistance values are required doubles that read as 0 if unset.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class BrakingResistorDb
{
    public BrakingResistorDb()
    {
    }

    public string Id { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }
    public double ContinuousPower { get; set; }
    public double PeakPower { get; set; }
    public double StrainPeriod { get; set; }
    public double CycleTime { get; set; }
    public string ManufacturerName { get; set; }
    public double Resistance { get; set; }
    public double? Weight { get; set; }
    public bool? ThermostaticSwitch { get; set; }
    /// <summary>
    /// Either voltage limit may be null without the other being null.
    /// </summary>
    public int? MinVoltageLimit { get; set; }
    public int? MaxVoltageLimit { get; set; }
    public string DesignVersion { get; set; }
    public double? RequiredCapacitance { get; set; }

}
