/*
 * Carries the result of checking a linear motor against its electrical braking ramp: the braking
 * load point, three validation results and an optional force utilization. SumState combines the
 * three validation results through SumStateCalculator each time it is read; the load point and
 * utilization do not enter it. The class has no equality or cloning, so instances compare by
 * reference.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
namespace Shared.Motor.DomainModel.LinearMotorCheckResults
{
    public class LinearMotorCheckAgainstElectricalBrakingRampResult
    {
        /// <summary>
        /// The load point comes first here, whereas LinearMotorElectricalBrakingChecksResult takes
        /// it last; all values are stored unchecked, including nulls.
        /// </summary>
        public LinearMotorCheckAgainstElectricalBrakingRampResult(
            CurvePoint2D motorBrakingLoadPoint, 
            ValidationResult okMotorMaxMechanicalForceElectricalBraking,
            ValidationResult okMotorMaxMechanicalVelocityElectricalBraking,
            ValidationResult okMotorMaxElectricalForceAtVelocity,
            double? motorMaxElectricalForceUtilization)
        {
            MotorBrakingLoadPoint = motorBrakingLoadPoint;
            OkMotorMaxMechanicalForceElectricalBraking = okMotorMaxMechanicalForceElectricalBraking;
            OkMotorMaxMechanicalVelocityElectricalBraking = okMotorMaxMechanicalVelocityElectricalBraking;
            OkMotorMaxElectricalForceAtVelocity = okMotorMaxElectricalForceAtVelocity;
            MotorMaxElectricalForceUtilization = motorMaxElectricalForceUtilization;
        }

        public CurvePoint2D MotorBrakingLoadPoint { get; }

        public ValidationResult OkMotorMaxMechanicalForceElectricalBraking { get; }

        public ValidationResult OkMotorMaxMechanicalVelocityElectricalBraking { get; }

        public ValidationResult OkMotorMaxElectricalForceAtVelocity { get; }

        public double? MotorMaxElectricalForceUtilization { get; }

        public ValidationResult SumState
        {
            get
            {
               return SumStateCalculator.GetSumState(
                  new List<ValidationResult>()
                  {
                      OkMotorMaxMechanicalForceElectricalBraking,
                      OkMotorMaxMechanicalVelocityElectricalBraking,
                      OkMotorMaxElectricalForceAtVelocity,
                  });
            }
        }
    }
}
