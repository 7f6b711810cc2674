namespace Shared.Motor.DomainServices.CurveBuilding;

/// <summary>
/// The point to shift the curve to
/// </summary>
public enum ShiftPoint
{
    /// <summary>
    /// Shift openly at TN
    /// </summary>
    RatedPoint,

    /// <summary>
    /// Shift at the edge of a curve (e.g. Phi1)
    /// </summary>
    EdgePoint,
}
