using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.PortfolioSelection;

/// <summary>
/// Gearbox series with its output torque range and the ratings shown for planetary gearboxes.
/// </summary>
public class GearboxSeriesDb
{
    // Needed for EF Core
    public int Id { get; set; }

    public string? Description { get; set; }

    public string? Image { get; set; } // Image

    public GearboxCategoryDb Type { get; set; } // Handling of planetary gearboxes

    public bool IsSiemens { get; set; } // If the gearbox is from Siemens

    public string? ManufacturerName { get; set; } // Manufacturers name, if it is Siemens then empty

    public GearboxOutputDirectionDb OutputDirection { get; set; } // Output direction

    public double OutputTorqueMin { get; set; } // Minimum output torque of the smallest gearbox

    public double OutputTorqueMax { get; set; } // Maximum output torque of the biggest gearbox

    /// <summary>
    /// The Planetary properties are nullable and hold values only for planetary gearboxes.
    /// </summary>
    public GearboxPlanetaryCategoryDb? PlanetaryCategory { get; set; } // Category (Standard, Premium)

    public GearboxPlanetaryInstallationDb? PlanetaryInstallation { get; set; } // Installation (Vertical, Horizontal)

    public int? PlanetaryRatingOutputTorque { get; set; } // Output torque

    public int? PlanetaryRatingBacklash { get; set; } // Backlash

    public int? PlanetaryRatingBearingLoad { get; set; } // Bearing load capacity

    public int? PlanetaryRatingTorsionalStiffness { get; set; } // Torsional stiffness

    public int? PlanetaryRatingPrice { get; set; } // Price

    public int? PlanetaryProductOrder { get; set; } // Sorting by product portfolio

    /// <summary>
    /// Compared against the motor series limits of the same name.
    /// </summary>
    public ExplosionProtectionGasDb ExplosionProtectionGas { get; set; }

    public ExplosionProtectionDustDb ExplosionProtectionDust { get; set; }
}
