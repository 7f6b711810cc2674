/*
 * Holds six alternative geared-motor combinations, one for each direction of change: smaller or
 * bigger motor, lower or higher gearbox ratio, and smaller or bigger gearbox.
 */
namespace Shared.Motor.DomainModel.GearedMotor.Adapter
{
    public class AlternativeAdapterGearedMotors
    {
        public AlternativeAdapterGearedMotor AlternativeWithSmallerMotor { get; }

        public AlternativeAdapterGearedMotor AlternativeWithBiggerMotor { get; }

        public AlternativeAdapterGearedMotor AlternativeWithLowerGearboxRatio { get; }

        public AlternativeAdapterGearedMotor AlternativeWithHigherGearboxRatio { get; }

        public AlternativeAdapterGearedMotor AlternativeWithSmallerGearbox { get; }

        public AlternativeAdapterGearedMotor AlternativeWithBiggerGearbox { get; }

        /// <summary>
        /// Stores each argument without checks, so any slot may be null. The class has no Equals
        /// override, so two instances are equal only when they are the same object.
        /// </summary>
        public AlternativeAdapterGearedMotors(
            AlternativeAdapterGearedMotor alternativeWithSmallerMotor,
            AlternativeAdapterGearedMotor alternativeWithBiggerMotor,
            AlternativeAdapterGearedMotor alternativeWithLowerGearboxRatio,
            AlternativeAdapterGearedMotor alternativeWithHigherGearboxRatio,
            AlternativeAdapterGearedMotor alternativeWithSmallerGearbox,
            AlternativeAdapterGearedMotor alternativeWithBiggerGearbox)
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
