using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.AlienMotor;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;

namespace Shared.Motor.DomainServices.AlienMotor.MotorCalculations;

/// <summary>
/// Calculates all derived results of the motor dimensioning which are required for the motor check.
/// </summary>
public interface IAlienMotorResultsCalculator : ICloneable<IAlienMotorResultsCalculator>
{
    /// <summary>
    /// Calculates the values resulting from the given application requirement, i.e. operating point for rated point
    /// and maximum torque.
    /// </summary>
    /// <param name="applicationRequirements">Available motor data from which the values are calculated</param>
    /// <param name="isFrequencyFeatureActive">True if the frequency feature is active,
    /// used for frequency engineering.</param>
    /// <returns>Operating point for rated point and maximum torque resulting from the application requirements.</returns>
    AlienMotorOperatingPoints CalculateOperatingPoints(
        AlienMotorApplicationRequirements? applicationRequirements,
        bool isFrequencyFeatureActive);

    /// <summary>
    /// Calculates the values which the given motor can support, i.e. available current and available power.
    /// </summary>
    /// <param name="isMaxInducedVoltageFeatureActive">should be true if the max induced voltage feature is active</param>
    /// <returns>Available current and available power resulting from the motor data</returns>
    AlienMotorAvailableValues CalculateAvailableValues(bool isMaxInducedVoltageFeatureActive);

    /// <summary>
    /// Expects the operating points from CalculateOperatingPoints, and the signature allows them to
    /// be null.
    /// </summary>
    AlienMotorCurrents CalculateCurrents(AlienMotorOperatingPoints? operatingPoints);

    /// <summary>
    /// Determines the <see cref="ValidationResult">check status</see> based on the given operating points and
    /// available values.
    /// </summary>
    /// <param name="activeFeatureInfo">Infos about the feature being active.</param>
    /// <param name="appRequirements">Application requirements entered by the user</param>
    /// <param name="operatingPoints">Operating points for rated point respectively maximum torque</param>
    /// <param name="availableValues">Available values for power and current of the motor</param>
    /// <returns><code>DimensioningStatus</code> for rated point and maximum torque</returns>
    AlienMotorDimensioningStatus? GetCheckStatus(
        ActiveFeatureInfo? activeFeatureInfo,
        AlienMotorApplicationRequirements? appRequirements,
        AlienMotorOperatingPoints? operatingPoints,
        AlienMotorAvailableValues? availableValues);

    /// <summary>
    /// Feature info may be null, so an implementation has to decide completeness without it. Which
    /// data items count probably depends on the active features, as with the other members taking
    /// feature info.
    /// </summary>
    bool IsMotorDataComplete(ActiveFeatureInfo? activeFeatureInfo);
}
