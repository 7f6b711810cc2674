/*
 * Groups six alternatives to a geared motor, named as smaller and bigger motor, lower and higher
 * gearbox ratio, and smaller and bigger gearbox. It is a plain holder with no equality, cloning or
 * checks, so each slot keeps whatever reference the caller passed, including null.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainModel.GearedMotor
{
    public class AlternativeGearedMotors
    {
        public AlternativeGearedMotor AlternativeWithSmallerMotor { get; }
        public AlternativeGearedMotor AlternativeWithBiggerMotor { get; }

        public AlternativeGearedMotor AlternativeWithLowerGearboxRatio { get; }
        public AlternativeGearedMotor AlternativeWithHigherGearboxRatio { get; }

        public AlternativeGearedMotor AlternativeWithSmallerGearbox { get; }
        public AlternativeGearedMotor AlternativeWithBiggerGearbox { get; }

        /// <summary>
        /// Assigns each argument to the property of the same name; all six have the same type, so
        /// two swapped arguments still compile, and named arguments avoid that mix-up.
        /// </summary>
        public AlternativeGearedMotors(
            AlternativeGearedMotor alternativeWithSmallerMotor,
            AlternativeGearedMotor alternativeWithBiggerMotor,
            AlternativeGearedMotor alternativeWithLowerGearboxRatio,
            AlternativeGearedMotor alternativeWithHigherGearboxRatio,
            AlternativeGearedMotor alternativeWithSmallerGearbox,
            AlternativeGearedMotor alternativeWithBiggerGearbox)
        {
            AlternativeWithSmallerMotor = alternativeWithSmallerMotor;
            AlternativeWithBiggerMotor = alternativeWithBiggerMotor;
            AlternativeWithLowerGearboxRatio = alternativeWithLowerGearboxRatio;
            AlternativeWithHigherGearboxRatio = alternativeWithHigherGearboxRatio;
            AlternativeWithSmallerGearbox = alternativeWithSmallerGearbox;
            AlternativeWithBiggerGearbox = alternativeWithBiggerGearbox;
        }
    }
}
