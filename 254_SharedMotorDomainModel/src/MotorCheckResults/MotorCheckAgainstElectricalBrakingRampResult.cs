/*
 * Holds the outcome of checking a motor against an electrical braking ramp: a load point, three
 * separate validation results and an optional torque utilization. Values are set once in a
 * constructor and exposed read-only, and SumState folds the three checks into one result through
 * SumStateCalculator each time it is read.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.MotorCheckResults
{
    public class MotorCheckAgainstElectricalBrakingRampResult
    {
        #region Constructor
        /// <summary>
        /// Full form: every value is stored exactly as passed, so the load point or utilization is
        /// null only if the caller passes null.
        /// </summary>
        public MotorCheckAgainstElectricalBrakingRampResult(
            CurvePoint2D motorBrakingLoadPoint,
            ValidationResult okMotorMaxMechanicalTorqueElectricalBraking,
            ValidationResult okMotorMaxMechanicalSpeedElectricalBraking,
            ValidationResult okMotorMaxElectricalTorqueAtSpeed,
            double? motorMaxElectricalTorqueUtilization)
        {
            this.MotorBrakingLoadPoint = motorBrakingLoadPoint;
            this.OkMotorMaxMechanicalTorqueElectricalBraking = okMotorMaxMechanicalTorqueElectricalBraking;
            this.OkMotorMaxMechanicalSpeedElectricalBraking = okMotorMaxMechanicalSpeedElectricalBraking;
            this.OkMotorMaxElectricalTorqueAtSpeed = okMotorMaxElectricalTorqueAtSpeed;
            this.motorMaxElectricalTorqueUtilization = motorMaxElectricalTorqueUtilization;
        }

        /// <summary>
        /// Short form for a single verdict: the same result is stored in all three check
        /// properties, while the load point and utilization stay null.
        /// </summary>
        public MotorCheckAgainstElectricalBrakingRampResult(ValidationResult validationResult)
        {
            this.MotorBrakingLoadPoint = null;
            this.OkMotorMaxMechanicalTorqueElectricalBraking = validationResult;
            this.OkMotorMaxMechanicalSpeedElectricalBraking = validationResult;
            this.OkMotorMaxElectricalTorqueAtSpeed = validationResult;
            this.motorMaxElectricalTorqueUtilization = null;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The point on the braking ramp where the electric motor is running.
        /// </summary>
        public CurvePoint2D MotorBrakingLoadPoint { get; }
        public ValidationResult OkMotorMaxMechanicalTorqueElectricalBraking { get; }
        public ValidationResult OkMotorMaxMechanicalSpeedElectricalBraking { get; }
        public ValidationResult OkMotorMaxElectricalTorqueAtSpeed { get; }
        public double? MotorMaxElectricalTorqueUtilization => this.motorMaxElectricalTorqueUtilization;
        #endregion Public Properties

        #region Additional Properties
        /// <summary>
        /// Recomputed on every access from the three checks in a fixed order; the list is rebuilt
        /// each time and nothing is cached.
        /// </summary>
        public ValidationResult SumState
        {
            get
            {
                var validationResults = new List<ValidationResult>()
                {
                    this.OkMotorMaxMechanicalTorqueElectricalBraking,
                    this.OkMotorMaxMechanicalSpeedElectricalBraking,
                    this.OkMotorMaxElectricalTorqueAtSpeed,
                };

                return SumStateCalculator.GetSumState(validationResults);
            }
        }
        #endregion Additional Properties

        #region Private Members
        /// <summary>
        /// Backing field read by MotorMaxElectricalTorqueUtilization; it is null when the short
        /// constructor was used.
        /// </summary>
        private readonly double? motorMaxElectricalTorqueUtilization;
        #endregion Private Members
    }
}
