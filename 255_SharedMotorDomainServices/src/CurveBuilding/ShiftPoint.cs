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

    /// <summary>
    /// Shift at the reference point of the curve (relative X 1, the point of the maximum Y value)
    /// </summary>
    MAX_YValue,
}
