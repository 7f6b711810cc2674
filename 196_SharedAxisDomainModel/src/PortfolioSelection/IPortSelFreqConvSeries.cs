/*
 * Read-only contract for a frequency converter series, identified by SeriesID, with flags for
 * multiaxis and DC-link support and a certificates string, supporting cloning and equality.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.Axis.DomainModel.PortfolioSelection;

public interface IPortSelFreqConvSeries : ICloneable<IPortSelFreqConvSeries>, IEquatable<IPortSelFreqConvSeries>
{
    int SeriesID { get; }

    string SeriesDescription { get; }
    bool MultiaxisSupported { get; }
    bool DcLinkSupported { get; }
    string Certificates { get; }
}
