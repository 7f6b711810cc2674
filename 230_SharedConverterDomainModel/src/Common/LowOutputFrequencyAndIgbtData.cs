/*
 * Bundles the overload, base-load and additional overload points with the low output frequency
 * derating data and IGBT derating curves; every member is required, so an object initializer must
 * set all five.
 */
using Shared.Converter.DomainModel.Common.ProductData;
namespace Shared.Converter.DomainModel.Common;

public class LowOutputFrequencyAndIgbtData
{
    /// <summary>
    /// Overload point for normal CTs, null if overload not relevant
    /// </summary>
    public required (double kk, double t1OL1OL2)? OverloadPoint { get; init; }

    public required IList<(double kk, double t1)> BaseLoadPoints { get; init; }
    public required IList<(double kk, double t1)> AdditionalOverloadPoints { get; init; }
    public required IReadOnlyList<LowOutputFrequencyDeratingData> LowOutputFrequencyDeratingData { get; init; }
    public required IgbtDeratingCurves IgbtDeratingCurves { get; init; }
}
