using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

/// <summary>
/// Defines the interface of a class which calculates a derating factor and derates curves.
/// </summary>
public interface IDerater
{
    /// <summary>
    /// Calculates the horizontal derating factor
    /// </summary>
    /// <returns>horizontal derating factor</returns>
    double GetHorizontalDeratingFactor();

    /// <summary>
    /// Calculates the vertical derating factor
    /// </summary>
    /// <returns>vertical derating factor</returns>
    double GetVerticalDeratingFactor();

    /// <summary>
    /// Derates the specified curve
    /// </summary>
    /// <param name="curve">The curve to derate.</param>
    /// <param name="edgeX">The edge point x value</param>
    /// <param name="isContinuous">Flag if this is a continuous curve</param>
    /// <returns>Derated curve</returns>
    Curve2D DerateCurve(Curve2D curve, double edgeX, bool isContinuous);
}
