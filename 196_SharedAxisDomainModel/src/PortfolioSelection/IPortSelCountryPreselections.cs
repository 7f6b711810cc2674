/*
 * Read-only contract for one country's preselection data, which can be cloned and compared for
 * equality; LowestSupplyVoltage may be null when absent.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.Axis.DomainModel.PortfolioSelection;

public interface IPortSelCountryPreselections : ICloneable<IPortSelCountryPreselections>, IEquatable<IPortSelCountryPreselections>
{
    string CountryName { get; }

    string StandardSupplySystem { get; }
    int? LowestSupplyVoltage { get; }
    string Certificates { get; }
}
