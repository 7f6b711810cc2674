using Shared.Motor.DomainModel;

namespace Shared.Motor.DomainServices.LoadCalculations;

/// <summary>
/// Provider for getting origin of rated point
/// </summary>
public interface IRatedPointProvider
{
    /// <summary>
    /// Gets the rated point from motor, brake and/or gearbox
    /// </summary>
    /// <param name="ratedSpeedMotor">rated speed from motor (minimal value of motor and brake)</param>
    /// <param name="ratedTorqueMotor">rated torque from motor (minimal value of motor and brake)</param>
    /// <param name="ratedSpeedSystemic">rated speed from Systemic calculations for gearbox</param>
    /// <param name="ratedTorqueSystemic">rated torque from Systemic calculations for gearbox</param>
    /// <param name="forPlanetaryGearBoxWithSystemicData">Flag if it is a planetary gearbox with available systemic data.</param>
    /// <returns>rated point of movement</returns>
    MotorRatedPoint GetMotorRatedPoint(
        double ratedSpeedMotor,
        double ratedTorqueMotor,
        double? ratedSpeedSystemic,
        double? ratedTorqueSystemic,
        bool forPlanetaryGearBoxWithSystemicData);
}
