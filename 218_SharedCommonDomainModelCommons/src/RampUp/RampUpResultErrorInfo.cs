using System;

namespace Shared.Common.DomainModel.Commons.RampUp
{
    /// <summary>
    /// Why (parts of) a ramp up result must not be shown: the ramp time exceeds its limit, no motor data
    /// is available, or the torque curves don't hold for the motor series (stall current used).
    /// </summary>
    public class RampUpResultErrorInfo : EqualityComparerBase<RampUpResultErrorInfo>, ICloneable<RampUpResultErrorInfo>
    {
        public RampUpResultErrorInfo(bool rampUpDownTimeExceedsLimit, bool noMotorDataAvailable, bool hideTorqueCurves)
        {
            RampUpDownTimeExceedsLimit = rampUpDownTimeExceedsLimit;
            NoMotorDataAvailable = noMotorDataAvailable;
            HideTorqueCurves = hideTorqueCurves;
        }

        public bool RampUpDownTimeExceedsLimit { get; }

        public bool NoMotorDataAvailable { get; }

        public bool HideTorqueCurves { get; }

        /// <summary>
        /// Calculated times and powers mean nothing when the ramp time exceeds the limit or no motor data exists.
        /// </summary>
        public bool HideCalculatedTimeAndPower => RampUpDownTimeExceedsLimit || NoMotorDataAvailable;

        public RampUpResultErrorInfo Clone() => new(RampUpDownTimeExceedsLimit, NoMotorDataAvailable, HideTorqueCurves);

        public override bool Equals(object obj) =>
            obj is RampUpResultErrorInfo other
            && RampUpDownTimeExceedsLimit == other.RampUpDownTimeExceedsLimit
            && NoMotorDataAvailable == other.NoMotorDataAvailable
            && HideTorqueCurves == other.HideTorqueCurves;

        public override int GetHashCode() => HashCode.Combine(RampUpDownTimeExceedsLimit, NoMotorDataAvailable, HideTorqueCurves);
    }
}
