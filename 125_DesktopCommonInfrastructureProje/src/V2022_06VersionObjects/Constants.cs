/*
 * Holds numeric bounds for motion and additional-load values, together with string keys for the
 * additional-load entries. Bounds come in minimum and maximum pairs, and every minimum in the
 * first block is strictly positive, so zero falls outside those ranges.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_06VersionObjects
{
    public static class Constants
    {
        // Constants to create values.
        public const double DistancePositiveMinimum = 0.000001;
        public const double DistancePositiveMaximum = 9999.999;
        public const double DurationPositiveMinimum = 0.01;
        public const double DurationPositiveMaximum = 99999.99;
        public const double AMaxVMaxPositiveMaximum = 999.999;
        public const double AMaxVMaxPositiveMinimum = 0.001;
        /// <summary>
        /// Jerk spans 0.000001 to 9,999,999, the widest range here; the digit separators do not
        /// change the value.
        /// </summary>
        public const double JerkPositiveMaximum = 9_999_999.0;
        public const double JerkPositiveMinimum = 0.000001;
        public const double RoundingTimePositiveMaximum = 99999.99;
        public const double RoundingTimePositiveMinimum = 0.00001;
        public const double AccelerationTimeMinimum = 0.00001;
        public const double AccelerationTimeMaximum = 99999.99;

        public const double Zero = 0.0;
        /// <summary>
        /// The torque and force ranges are symmetric around zero, from -999999.9 to 999999.9, so
        /// negative additional values fall inside them.
        /// </summary>
        public const double AdditionalTorqueMinimum = -999999.9;
        public const double AdditionalMassTorqueMaximum = 999999.9;
        public const double AdditionalForceMinimum = -999999.9;
        public const double AdditionalForceMaximum = 999999.9;
        public const double AdditionalInertiaMaximum = 999999.9;
        public const double AdditionalAngleMaximum = 90;
        public const double AdditionalAngleMinimum = -90;
        public const string AdditionalMass = "AdditionalMass";
        public const string AdditionalInertia = "AdditionalInertia";
        public const string AdditionalForce = "AdditionalForce";
        public const string AdditionalTorque = "AdditionalTorque";
        public const string AdditionalAngle = "AdditionalAngle";
        public const string AdditionalForceByMotor = "AdditionalForceByMotor";

        public const string BrakeInPause = "BrakeInPause";
    }
}
