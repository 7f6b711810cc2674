using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.PortfolioSelection;

/// <summary>
/// Motor series with the limits and options that decide which converters, gearboxes and supplies
/// fit it.
/// </summary>
public class MotorSeriesDb
{
    // Needed for EF Core
    public int Id { get; set; }

    public string? Description { get; set; }

    public MotorSolutionDb Type { get; set; } // Type of the motor series (Simotics S-1FK7, Simotics S-1FK7 belt driven, Simotics S-1FT7, Radialventilator)

    public bool IsSiemens { get; set; } // If the series is from Siemens

    public string? ManufacturerName { get; set; } // Manufacturers name, if it is Siemens then empty

    public CurrentCalculationHandlingDb CurrentCalculationHandling { get; set; }

    public bool GearboxRequired { get; set; } // Defines if there is a gearbox required for the motor

    public GearboxCouplingDb? GearboxCoupling { get; set; } // Type of gearbox coupling (Direct, Belt-driven)

    public bool LimitSpeedForVectorControl { get; set; } // Limits the speed if Vector control will be used

    public ExplosionProtectionGasDb MaxExplosionProtectionGas { get; set; } // Max. explosion protection Gas

    public ExplosionProtectionDustDb MaxExplosionProtectionDust { get; set; } // Max. explosion protection Dust

    /// <summary>
    /// Compared with the control methods of the converter control unit.
    /// </summary>
    public ControlMethodDb SupportedControlMethods { get; set; }

    public int AmbientTemperatureMax { get; set; } // Max. ambient temperature

    public int InstallationAltitudeMax { get; set; } // Max. installation altitude

    public ProductCertificateDb? Certificates { get; set; } // Certificates available for the series

    public double? RatedPowerMin { get; set; } // Minimum rated power, only in case of a Siemens series and its standard supply system 400V, 3ph, 50 Hz

    public double? RatedPowerMax { get; set; } // Maximum rated power, only in case of a Siemens series and its standard supply system 400V, 3ph, 50 Hz

    public DimensioningApproachDb? DimApproach { get; set; } // Dimensioning apprach

    public SupplySystemsDb? SupplySystems { get; set; }

    public int ProductOrder { get; set; } // Sorting by product portfolio

    /// <summary>
    /// Upper DC-link voltage the converter may apply to this series.
    /// </summary>
    public int MaxDcLinkVoltage { get; set; } // Dc-link voltage limit is specified in Motor data table at "VDC max".

    /// <summary>
    /// Each null parallel motor limit sets no limit for that control method.
    /// </summary>
    public int? MaxNumberParallelMotorsVf { get; set; }

    public int? MaxNumberParallelMotorsVector { get; set; }

    public int? MaxNumberParallelMotorsServo { get; set; }

    /// <summary>
    /// Selects whether exceeding the parallel motor limit is reported as a warning.
    /// </summary>
    public bool? MaxNumberParallelMotorsIsWarning { get; set; }

    public bool IsPartOfIntegrated { get; set; }

    public SafetyIntegratedLevelDb MaxSILLevel { get; set; }
}
