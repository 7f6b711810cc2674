using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.RampUp;

/// <summary>
/// Defines a provider for a gearboxTorqueLimit dependent on speed
/// </summary>
internal interface IGearboxTorqueLimitProvider
{
    /// <summary>
    /// Gets the gearbox torque limit.
    /// </summary>
    /// <param name="inputSpeed">The input speed.</param>
    /// <returns>gearboxTorqueLimit</returns>
    double GetGearboxTorqueLimit(double inputSpeed);

    /// <summary>
    /// Gets the gearbox torque limit curve.
    /// </summary>
    /// <returns>gearboTorqueLimit curve</returns>
    ICurve2DAccessor GetGearboxTorqueLimitCurve();
}
