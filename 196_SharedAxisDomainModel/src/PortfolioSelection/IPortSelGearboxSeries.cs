/*
 * Contract for a gearbox series with descriptive text, a torque range and manufacturer data.
 * Unlike the other series contracts here, it declares cloning but no IEquatable, and its planetary
 * ratings, ordering and manufacturer fields are settable.
 */
using Shared.Common.DomainModel;

namespace Shared.Axis.DomainModel.PortfolioSelection;

public interface IPortSelGearboxSeries : ICloneable<IPortSelGearboxSeries>
{
    int SeriesId { get; }

    string SeriesDescription { get; }
    string Type { get; }
    string Aligment { get; }
    string Image { get; }
    string Category { get; }
    string Installation { get; }
    string OutputDirection { get; }
    double OutputTorqueMin { get; }
    double OutputTorqueMax { get; }
    /// <summary>
    /// The planetary rating and order values are nullable, so a non-planetary series can leave them
    /// unset.
    /// </summary>
    int? PlanetaryRatingOutputTorque { get; set; }
    int? PlanetaryRatingBacklash { get; set; }
    int? PlanetaryRatingBearingLoad { get; set; }
    int? PlanetaryRatingTorsionalStiffness { get; set; }
    int? PlanetaryRatingPrice { get; set; }
    int? PlanetaryProductOrder { get; set; }
    bool IsSiemens { get; set; }
    string ManufacturerName { get; set; }
}
