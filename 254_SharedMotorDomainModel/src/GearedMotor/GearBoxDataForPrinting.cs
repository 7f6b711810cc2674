namespace Shared.Motor.DomainModel.GearedMotor;

using Siemens.Sizer.Significance;

/// <summary>
/// Catalogue figures printed in the report. All values are optional except MaxAvailableSpeed, which
/// is a non-nullable SZDouble.
/// </summary>
public class GearboxCatalogData
{
    /// <summary>
    /// Static output torque at 20 kHz (for BG,LG,LA,SX3000) or 0 kHz (for HC300) in [Nm]
    /// </summary>
    public SZDouble? StaticTorque { get; set; }

    /// <summary>
    /// MD00: StallCurrent in [A]
    /// </summary>
    public SZDouble? StallCurrent { get; set; }
    /// <summary>
    /// Gets or sets the Power
    /// </summary>
    public SZDouble? Power { get; set; }

    /// <summary>
    /// Gets or sets the rated speed
    /// </summary>
    public SZDouble? RatedSpeed { get; set; }

    /// <summary>
    /// Gets or sets the rated torque
    /// </summary>
    public SZDouble? RatedTorque { get; set; }

    /// <summary>
    /// Gets or sets the rated current
    /// </summary>
    public SZDouble? RatedCurrent { get; set; }

    /// <summary>
    /// Gets or sets the max speed
    /// </summary>
    public SZDouble? MaxSpeed { get; set; }

    /// <summary>
    /// Gets or sets the max torque
    /// </summary>
    public SZDouble? MaxTorque { get; set; }

    /// <summary>
    /// Gets or sets the reference voltage
    /// </summary>
    public SZDouble? ReferenceVoltage { get; set; }

    /// <summary>
    /// Gets or sets the stall output torque
    /// </summary>
    public SZDouble? StallOutputTorque { get; set; }

    /// <summary>
    /// Gets or sets the MaxAvailableTorque
    /// </summary>
    public SZDouble? MaxAvailableTorque { get; set; }

    /// <summary>
    /// Gets or sets the MaxAvailableSpeed
    /// </summary>
    public SZDouble MaxAvailableSpeed { get; set; }
}

/// <summary>
/// Figures available from the selected gearbox, used for printing. StaticOutputTorque is the only
/// non-nullable member.
/// </summary>
public class GearboxAvailableData
{
    /// <summary>
    /// Gets or sets the Static output torque at 20 kHz (for BG,LG,LA,SX3000) or 0 kHz (for HC300) in [Nm]
    /// </summary>
    public SZDouble? StaticTorque { get; set; }

    /// <summary>
    /// Gets or sets the StallCurrent in [A]
    /// </summary>
    public SZDouble? StallCurrent { get; set; }

    /// <summary>
    /// Gets or sets the Power
    /// </summary>
    public SZDouble? Power { get; set; }

    /// <summary>
    /// Gets or sets the RatedSpeed
    /// </summary>
    public SZDouble? RatedSpeed { get; set; }

    /// <summary>
    /// Gets or sets the RatedTorque
    /// </summary>
    public SZDouble? RatedTorque { get; set; }

    /// <summary>
    /// Gets or sets the RatedCurrent
    /// </summary>
    public SZDouble? RatedCurrent { get; set; }

    /// <summary>
    /// Gets or sets the ReferenceVoltage
    /// </summary>
    public SZDouble? ReferenceVoltage { get; set; }

    /// <summary>
    /// Gets or sets the StaticOutputTorque
    /// </summary>
    public SZDouble StaticOutputTorque { get; set; }
}

/// <summary>
/// Sizing results for the report. Each null value means the figure was not computed. Utilization
/// values are in percent, so 100 means the full rating is used.
/// </summary>
public class GearboxDimensioning
{
    /// <summary>
    /// Gets or sets a value indicating whether the thermal model was used
    /// </summary>
    public bool UseThermalModel { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the mechanical utilization in [%]
    /// </summary>
    public double? MechanicalUtilization { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the mechanical utilization of the output shaft in [%]
    /// </summary>
    public double? MechanicalUtilizationOutputShaft { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the OilSumptemperature in [°C]
    /// The output gives the temperature used in the thermal model calculation, not the end temperature.
    /// </summary>
    public double? OilSumpTemperature { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the speed considered at the thermal torque input in [rpm]
    /// </summary>
    public double? ThermalSpeed { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the utilization in thermal operation in [%]
    /// </summary>
    public double? ThermalUtilisation { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the torque required in thermal operation in [Nm]
    /// </summary>
    public double? ThermalRequiredTorque { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the torque available in[Nm]
    /// </summary>
    public double? ThermalAvailableTorque { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the speed in high load peak in [rpm]
    /// </summary>
    public double? PeakLoadSpeed { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the utilization in high load peak in [%]
    /// </summary>
    public double? PeakLoadUtilisation { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the input torque required in high load peak in [Nm]
    /// </summary>
    public double? PeakLoadRequiredTorque { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the torque available in high load peak in [Nm]
    /// </summary>
    public double? PeakLoadAvailableTorque { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the speed in max. torque input in [rpm]
    /// </summary>
    public double? MaxTorqueSpeed { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the utilization at max. torque input in [%]
    /// </summary>
    public double? MaxTorqueUtilisation { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the required torque for max. torque input in [Nm]
    /// </summary>
    public double? MaxTorqueRequiredTorque { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the available torque for max. torque input in [Nm]
    /// </summary>
    public double? MaxTorqueAvailableTorque { get; set; }
}

/// <summary>
/// Container for the three report sections. Each section may be null, so readers must check before
/// use.
/// </summary>
public class GearboxDataForPrinting
{
    /// <summary>
    /// Gets or sets the gearbox catalog data
    /// </summary>
    public GearboxCatalogData? CatalogData { get; set; }

    /// <summary>
    /// Gets or sets the available gearbox data
    /// </summary>
    public GearboxAvailableData? AvailableData { get; set; }

    /// <summary>
    /// Gets or sets the gearbox dimensioning data
    /// </summary>
    public GearboxDimensioning? DimensioningData { get; set; }
}
