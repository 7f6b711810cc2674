using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Motor.DomainServices.CurveBuilding;

/// <summary>
/// Defines a curve builder for max curves
/// </summary>
[SuppressMessage(
    "Design",
    "CA1040:Avoid empty interfaces",
    Justification = "Added so that only max curve builders can be injected.")]
public interface ICurveBuilder4Max : ICurveBuilder
{
    /// <summary>
    /// Builds the max curve.
    /// </summary>
    /// <param name="lowerBoundX">The lower bound x.</param>
    /// <param name="upperBoundX">The upper bound x.</param>
    /// <param name="derater">The derater to apply.</param>
    /// <returns>the max curve</returns>
    ICurve2DAccessor Build(
        double lowerBoundX,
        double upperBoundX,
        IDerater derater = null);
}
