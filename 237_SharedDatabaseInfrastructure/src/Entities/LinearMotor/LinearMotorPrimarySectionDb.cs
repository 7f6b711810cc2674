/*
 * Holds the data of one primary section for one order number. It has series, size, mass,
 * electrical constants, limits, certificates and two air-gap derating curves. Operational holds
 * one operational record per cooling method and reference voltage. WaterCooling points to a
 * cooling record whose PrimaryBasic points back here.
 */
namespace Shared.Database.Infrastructure.Entities.LinearMotor;

using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

public class LinearMotorPrimarySectionDb
{
    public LinearMotorPrimarySectionDb()
    {
        // Operational starts empty, so a new section can take operational records without a null
        // check.
        this.Operational = new List<LinearMotorPrimaryOperationalDb>();
    }

    public string OrderNumber { get; set; }

    public int SeriesId { get; set; }

    public string SeriesName { get; set; }

    public string SecondarySection { get; set; }

    public string SecondarySectionExt { get; set; }

    public double Mass { get; set; }

    public double LengthActive { get; set; }

    public double Length { get; set; }

    public double Width { get; set; }

    public double Height { get; set; }

    public double MinimalDistanceForJanus { get; set; }

    public double AirGap { get; set; }

    /// <summary>
    /// Nullable, unlike AirGap, so a section without this offset stores null rather than zero.
    /// </summary>
    public double? AirGapOffsetCover { get; set; }

    public double VoltageConstant { get; set; }

    public double StrandResistanceCold { get; set; }

    public double RotatingFieldInductanceTransverse { get; set; }

    public double RotatingFieldInductanceLongitudinal { get; set; }

    public double InductanceOfSeriesReactor { get; set; }

    public double PowerLossIron { get; set; }

    public double AltitudeMax { get; set; }

    /// <summary>
    /// Nullable, so a section can have no certificate value at all.
    /// </summary>
    public ProductCertificateDb? Certificates { get; set; }

    public double TemperatureMax { get; set; }

    public CurveDataDb<CurvePoint2DDb> DeratingAirGapAttractionForce { get; set; }

    public CurveDataDb<CurvePoint2DDb> DeratingAirGapMotorForce { get; set; }

    public string Version { get; set; }

    public ICollection<LinearMotorPrimaryOperationalDb> Operational { get; set; }

    /// <summary>
    /// This is one side of a two-way link: LinearMotorWaterCoolingDb.PrimaryBasic refers back to
    /// the section.
    /// </summary>
    public LinearMotorWaterCoolingDb WaterCooling { get; set; }
}
