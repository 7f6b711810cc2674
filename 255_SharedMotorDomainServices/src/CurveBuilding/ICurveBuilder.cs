using System.Diagnostics.CodeAnalysis;

namespace Shared.Motor.DomainServices.CurveBuilding;

/// <summary>
/// Common type of the motor curve builders; the factory returns it and casts it to the
/// continuous, max or voltage limit builder the caller asked for.
/// </summary>
[SuppressMessage(
    "Design",
    "CA1040:Avoid empty interfaces",
    Justification = "Common base of the curve builders.")]
public interface ICurveBuilder
{
}
