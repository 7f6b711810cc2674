/*
 * Describes one braking module with a string Id, rather than the int Id that
 * BrakingModuleCombinationDb and the IAutoGenerateId types carry;
 * BrakingModuleCombinationDb.BrakingModuleId points back to it.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class BrakingModuleDb
{
    /// <summary>
    /// Empty body, so properties keep their defaults: for example, strings and nullables are null,
    /// SeriesId is 0 and IntegratedBrakingResistor is false.
    /// </summary>
    public BrakingModuleDb()
    {
    }

    public string Id { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }
    public string Name { get; set; }
    public int SeriesId { get; set; }
    public bool IntegratedBrakingResistor { get; set; }
    public string SeriesName { get; set; }
    public TypeOfConstructionDb TypeOfConstruction { get; set; }

    public double? ElectronicsCurrentConsumption24V { get; set; }
    public double? PowerLoss { get; set; }
    public double? Capacitance { get; set; }
    public int? ActivationThreshold { get; set; }
    public int? DcLinkCurrentCarryingCapacity { get; set; }
    public double? ContinuousPower { get; set; }
    public double? PeakPower { get; set; }
    public double? MinimumRequiredResistance { get; set; }
    public int? MaxCableLength { get; set; }
    public bool? ThermostaticSwitchInput { get; set; }
    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? Depth { get; set; }
    public double? Mass { get; set; }
    public double? CurrentCarryingCapacity24V { get; set; }
    /// <summary>
    /// The two voltage bounds are nullable separately, so a module may record one end of the range,
    /// both ends or neither.
    /// </summary>
    public int? MinLineVoltage { get; set; }
    public int? MaxLineVoltage { get; set; }
    public double? RequiredCapacitance { get; set; }
}
