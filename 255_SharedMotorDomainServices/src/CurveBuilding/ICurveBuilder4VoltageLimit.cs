using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Motor.DomainServices.CurveBuilding;

/// <summary>
/// Defines a curve builder for voltage limit curves
/// </summary>
[SuppressMessage(
    "Design",
    "CA1040:Avoid empty interfaces",
    Justification = "Added so that only voltage limit curve builders can be injected.")]
public interface ICurveBuilder4VoltageLimit : ICurveBuilder
{
    /// <summary>
    /// Builds the voltage limit curve.
    /// </summary>
    /// <param name="lowerBoundX">The lower bound x.</param>
    /// <param name="upperBoundX">The upper bound x.</param>
    /// <returns>the voltage limit curve</returns>
    ICurve2DAccessor Build(
        double lowerBoundX,
        double upperBoundX);
}
