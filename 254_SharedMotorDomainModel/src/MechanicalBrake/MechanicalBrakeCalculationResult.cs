using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.MechanicalBrake
{
    /// <summary>
    /// Values from one mechanical holding-brake calculation. All properties are settable, so a copy
    /// that must not follow later edits has to come from Clone.
    /// </summary>
    public class MechanicalBrakeCalculationResult : ICloneable<MechanicalBrakeCalculationResult>
    {
        /// <summary>
        /// Gets or sets the model type.
        /// </summary>
        /// <value>
        /// The model type.
        /// </value>
        public ModelType ModelType { get; set; }

        /// <summary>
        /// Gets or sets the movement number.
        /// </summary>
        /// <value>
        /// The movement number.
        /// </value>
        public int MovementIndex { get; set; }

        /// <summary>
        /// Gets or sets the gravitational torque at rotor.
        /// </summary>
        /// <value>
        /// The gravitational torque at rotor.
        /// </value>
        public double GravitationalTorqueAtRotor { get; set; }

        /// <summary>
        /// Gets or sets the gravitational torque at rotor limit.
        /// </summary>
        /// <value>
        /// The gravitational torque at rotor limit.
        /// </value>
        public double GravitationalTorqueAtRotorLimit { get; set; }

        /// <summary>
        /// Gets or sets the braking energy limit.
        /// </summary>
        /// <value>
        /// The braking energy limit.
        /// </value>
        public double BrakingEnergyLimit { get; set; }

        /// <summary>
        /// Gets or sets the braking torque at gearbox output limit.
        /// </summary>
        /// <value>
        /// The braking torque at gearbox output limit.
        /// </value>
        public double BrakingTorqueAtGearboxOutputLimit { get; set; }

        /// <summary>
        /// Gets or sets the safety factor motor.
        /// </summary>
        /// <value>
        /// The safety factor motor.
        /// </value>
        public double SafetyFactorMotor { get; set; }

        /// <summary>
        /// Gets or sets the safety factor load.
        /// </summary>
        /// <value>
        /// The safety factor load.
        /// </value>
        public double SafetyFactorLoad { get; set; }

        /// <summary>
        /// Gets or sets the rpm limit.
        /// </summary>
        /// <value>
        /// The rpm limit.
        /// </value>
        public double RpmLimit { get; set; }

        /// <summary>
        /// Gets or sets the anti slip deceleration limit.
        /// </summary>
        /// <value>
        /// The anti slip deceleration limit.
        /// </value>
        public double AntiSlipDecelerationLimit { get; set; }

        /// <summary>
        /// Gets or sets the speed deRated braking torque.
        /// </summary>
        /// <value>
        /// The speed deRated braking torque.
        /// </value>
        public double SpeedDeratedBrakingTorque { get; set; }

        /// <summary>
        /// Gets or sets the brake delay.
        /// </summary>
        /// <value>
        /// The brake delay.
        /// </value>
        public double BrakeDelay { get; set; }

        /// <summary>
        /// Gets or sets the emergency check results.
        /// </summary>
        /// <value>
        /// The emergency check results.
        /// </value>
        public MechanicalBrakeEmergencyCalculationResult EmergencyCheckResults { get; set; }

        /// <summary>
        /// All value-type properties are copied directly. EmergencyCheckResults is cloned rather
        /// than shared, so edits to the copy's emergency results do not reach the original. A null
        /// emergency result stays null in the copy, and the copy never shares that object with the
        /// original.
        /// </summary>
        public MechanicalBrakeCalculationResult Clone()
        {
            return new MechanicalBrakeCalculationResult
            {
                ModelType = ModelType,
                MovementIndex = MovementIndex,
                GravitationalTorqueAtRotor = GravitationalTorqueAtRotor,
                GravitationalTorqueAtRotorLimit = GravitationalTorqueAtRotorLimit,
                BrakingEnergyLimit = BrakingEnergyLimit,
                BrakingTorqueAtGearboxOutputLimit = BrakingTorqueAtGearboxOutputLimit,
                SafetyFactorMotor = SafetyFactorMotor,
                SafetyFactorLoad = SafetyFactorLoad,
                RpmLimit = RpmLimit,
                AntiSlipDecelerationLimit = AntiSlipDecelerationLimit,
                SpeedDeratedBrakingTorque = SpeedDeratedBrakingTorque,
                BrakeDelay = BrakeDelay,
                EmergencyCheckResults = EmergencyCheckResults?.Clone()
            };
        }
    }
}
