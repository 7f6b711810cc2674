namespace Shared.Load.DomainModel.MotionProfile
{
    /// <summary>
    /// These values will fit for all the movement profile values.
    /// </summary>
    public static class Constants
    {
        #region Minimum and Maximum Value

        #region Distance
        /// <summary>
        /// Represents the lowest accepted distance (positive) value
        /// </summary>
        public const double DistancePositiveMinimum = 0.00000001;

        /// <summary>
        /// Represents the highest accepted distance (positive) value
        /// </summary>
        public const double DistancePositiveMaximum = 9999.999;

        #endregion

        #region Duration
        /// <summary>
        /// Represents the lowest accepted duration (positive) value
        /// </summary>
        public const double DurationPositiveMinimum = 0.0001;

        /// <summary>
        /// Represents the highest accepted duration (positive) value
        /// </summary>
        public const double DurationPositiveMaximum = 99999.99;

        #endregion

        #region Acceleration

        /// <summary>
        /// Represents the highest accepted acceleration value
        /// </summary>
        public const double AMaxPositiveMaximum = 999999.9;
        /// <summary>
        /// Represents the lowest accepted acceleration value
        /// </summary>
        public const double AMaxPositiveMinimum = 0.0001;

        #endregion

        #region Velocity

        /// <summary>
        /// Represents the lowest accepted velocity value
        /// </summary>
        public const double VMaxPositiveMinimum = 0.000001;

        /// <summary>
        /// Represents the highest accepted velocity value
        /// </summary>
        public const double VMaxPositiveMaximum = 99999.99;

        #endregion

        #region Jerk

        /// <summary>
        /// Represents the highest accepted jerk value
        /// </summary>
        public const double JerkPositiveMaximum = 9999999;

        /// <summary>
        /// Represents the lowest accepted jerk value
        /// </summary>
        public const double JerkPositiveMinimum = 0.000001;

        #endregion
        #region SmoothContour

        /// <summary>
        /// Represents the highest accepted smoothing time value
        /// </summary>
        public const double RoundingTimePositiveMaximum = 99999.99;

        /// <summary>
        /// Represents the lowest accepted smoothing time value
        /// </summary>
        public const double RoundingTimePositiveMinimum = 0.00001;

        #endregion
        /// <summary>
        /// Like the other time limits, the acceleration time minimum is positive, so a zero
        /// duration falls outside the range.
        /// </summary>
        public const double AccelerationTimeMinimum = 0.00001;
        public const double AccelerationTimeMaximum = 99999.99;

        #endregion

        #region Additional Values

        /// <summary>
        /// Zero is the double 0 and serves as the lower bound for ranges that have no minimum
        /// constant of their own.
        /// </summary>
        public const double Zero = 0;

        /// <summary>
        /// The torque and force ranges are symmetric about zero, running from -999999.9 to
        /// 999999.9. The torque maximum constant is named AdditionalMassTorqueMaximum.
        /// </summary>
        public const double AdditionalTorqueMinimum = -999999.9;

        public const double AdditionalMassTorqueMaximum = 999999.9;
        public const double AdditionalForceMinimum =  -999999.9;
        public const double AdditionalForceMaximum = 999999.9;

        public const double AdditionalInertiaMaximum = 999999.9;

        /// <summary>
        /// The additional angle is bounded at ±90. A vertical angle of either sign is allowed, and
        /// steeper values are not.
        /// </summary>
        public const double AdditionalAngleMaximum = 90;
        public const double AdditionalAngleMinimum = -90;

        /// <summary>
        /// The polar distance maximum of 99.99 matches the rotary table radius maximum.
        /// </summary>
        public const double PolarDistanceMaximum = 99.99;

        public const double PolarAngleMaximum = 360;
        
        /// <summary>
        /// These are parameter key strings, and each equals its member name.
        /// </summary>
        public const string AdditionalMass = "AdditionalMass";
        public const string AdditionalInertia = "AdditionalInertia";
        public const string AdditionalForce = "AdditionalForce";
        public const string AdditionalTorque = "AdditionalTorque";
        public const string AdditionalAngle = "AdditionalAngle";
        public const string PolarDistance = "PolarDistance";
        public const string PolarAngle = "PolarAngle";
        public const string PauseType = "PauseType";

        #endregion
    }
}
