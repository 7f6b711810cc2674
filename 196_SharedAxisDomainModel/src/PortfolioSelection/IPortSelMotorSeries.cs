/*
 * Contract for a motor series covering gearbox needs, explosion protection levels, control
 * methods, environmental limits and a rated power range, supporting cloning and equality. Most
 * members are read-only, but power range, certificates, supply system and product order can be
 * assigned.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.Axis.DomainModel.PortfolioSelection;

public interface IPortSelMotorSeries : ICloneable<IPortSelMotorSeries>, IEquatable<IPortSelMotorSeries>
{
    int SeriesID { get; }

    string SeriesDescription { get; }
    string Type { get; }
    bool GearboxRequired { get; }
    string GearboxCoupling { get; }
    int EXProtectionGas { get; }
    int EXProtectionDust { get; }
    string SupportedControlMethods { get; }
    bool LimitSpeedForVectorControl { get; }
    int AmbientTemperatureMax { get; }
    int InstallationAltitudeMax { get; }
    /// <summary>
    /// A null bound leaves that end of the rated power range unspecified.
    /// </summary>
    double? RatedPowerMin { get; set; }
    double? RatedPowerMax { get; set; }
    string Certificates { get; set; }
    string StandardSupplySystem { get; set; }
    int ProductOrder { get; set; }
    bool IsSiemens { get; }
    string ManufacturerName { get; }
}
