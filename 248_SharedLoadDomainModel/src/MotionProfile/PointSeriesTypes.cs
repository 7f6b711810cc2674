/*
 * Defines string constants that name the kinds of point series: location, speed, acceleration and
 * jerk curves, speed and torque curves at the motor shaft, motor gear and two external points,
 * linear feeder speed and force curves, and two separator kinds. Because they are const, each
 * value is copied into any code that uses it.
 */
namespace Shared.Load.DomainModel.MotionProfile
{
    /// <summary>
    /// The types available for a point series.
    /// </summary>
    public class PointSeriesTypes
    {
        /// <summary>
        /// Each value repeats the name of its constant exactly.
        /// </summary>
        public const string LocationCurve = "LocationCurve";

        public const string SpeedCurve = "SpeedCurve";

        public const string AccelerationCurve = "AccelerationCurve";

        public const string JerkCurve = "JerkCurve";

        public const string MotorShaftSpeedCurve = "MotorShaftSpeedCurve";

        public const string MotorShaftTorqueCurve = "MotorShaftTorqueCurve";

        public const string MotorShaftElectricalTorqueCurve = "MotorShaftElectricalTorqueCurve";

        public const string External1SpeedCurve = "External1SpeedCurve";

        public const string External1TorqueCurve = "External1TorqueCurve";

        public const string External2SpeedCurve = "External2SpeedCurve";

        public const string External2TorqueCurve = "External2TorqueCurve";

        public const string MotorGearSpeedCurve = "MotorGearSpeedCurve";

        public const string MotorGearTorqueCurve = "MotorGearTorqueCurve";

        public const string LinearFeederSpeedCurve = "LinearFeederSpeedCurve";

        public const string LinearFeederForceCurve = "LinearFeederForceCurve";

        /// <summary>
        /// Unlike the curve entries above, the two separator entries name no measured quantity.
        /// </summary>
        public const string Separator = "Separator";

        public const string SegmentSeparator = "SegmentSeparator";
    }
}
