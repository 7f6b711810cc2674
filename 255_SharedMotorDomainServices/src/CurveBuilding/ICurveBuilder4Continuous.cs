using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Motor.DomainServices.CurveBuilding;

/// <summary>
/// Defines a curve builder for continuous curves
/// </summary>
[SuppressMessage(
    "Design",
    "CA1040:Avoid empty interfaces",
    Justification = "Added so that only continuous curve builders can be injected.")]
public interface ICurveBuilder4Continuous : ICurveBuilder
{
    /// <summary>
    /// Builds the continuous curve.
    /// </summary>
    /// <param name="lowerBoundX">The lower bound x.</param>
    /// <param name="upperBoundX">The upper bound x.</param>
    /// <param name="edgeX">The edge x.</param>
    /// <param name="derater">The derater to apply.</param>
    /// <returns>the continuous curve</returns>
    ICurve2DAccessor Build(
        double lowerBoundX,
        double upperBoundX,
        double edgeX,
        IDerater derater);
}
