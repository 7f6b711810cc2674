/*
 * Describes one converter power module. It holds mains phases, a line voltage range, a power
 * range, braking support, installation and mounting, ambient and altitude limits, and DC-link and
 * mains frequency values. FreqConvCombinationDb rows point to it through PowerModuleId.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.PortfolioSelection;

public class FreqConvPowerModuleDb
{
    public int Id { get; set; }

    public string? Description { get; set; }

    public MainsPhasesDb MainsPhases { get; set; }

    /// <summary>
    /// LineVoltageMin and LineVoltageMax form an integer range, while PowerMin and PowerMax below
    /// are doubles.
    /// </summary>
    public int LineVoltageMin { get; set; }

    public int LineVoltageMax { get; set; }

    public double PowerMin { get; set; }

    public double PowerMax { get; set; }

    public bool RegenerativeBrakingSupported { get; set; }

    public PortfolioSelectionInstallationDb Installation { get; set; }

    public int AmbientTemperatureMax { get; set; }

    public int InstallationAltitudeMax { get; set; }

    public PortfolioMountingTypeDb? Mounting { get; set; }

    /// <summary>
    /// Nullable, as is MainsFrequency, so a module may leave either one unset.
    /// </summary>
    public bool? IsDCLinkRegulated { get; set; }

    public int? MainsFrequency { get; set; }
}
