/*
 * Immutable value that holds a single chart setting and is compared by that setting alone, so two
 * instances with the same position are equal and hash alike.
 */
namespace Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;

using System;
using Shared.Common.DomainModel.Commons;

public class RampUpUiSettings: EqualityComparerBase<RampUpUiSettings>
{
    public RampUpChartTransmissionChainPosition ChartTransmissionChainPosition { get; }

    public RampUpUiSettings(RampUpChartTransmissionChainPosition chartTransmissionChainPosition)
    {
        ChartTransmissionChainPosition = chartTransmissionChainPosition;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        // Any other type, and null, counts as unequal.
        if (obj is not RampUpUiSettings other) return false;

        if(ChartTransmissionChainPosition != other.ChartTransmissionChainPosition) return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the same single field that Equals compares, so equal instances get equal hashes.
        return HashCode.Combine(ChartTransmissionChainPosition);
    }
}
