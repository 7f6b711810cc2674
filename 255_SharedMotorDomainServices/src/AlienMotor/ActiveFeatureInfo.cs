/*
 * Holds a motor technology and four feature-selection flags, and answers whether each feature is
 * active by passing those values to AlienMotorFeatureOperator. Through
 * IActiveFeatureInfo4DataItemDependencies, AlienMotorDataItemDependencies reads Technology and the
 * output-frequency and speed-limit activity once, in its constructor. Instances compare and hash
 * by value over all five fields, and Clone builds a new instance from the same five values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.AlienMotor;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using System;

namespace Shared.Motor.DomainServices.AlienMotor
{
    public class ActiveFeatureInfo : EqualityComparerBase<ActiveFeatureInfo>, ICloneable<ActiveFeatureInfo>, IActiveFeatureInfo4DataItemDependencies
    {
        public ActiveFeatureInfo(Technology technology, bool isOutputFrequencyFeatureSelected, bool isSpeedLimitFeatureSelected, bool isPowerConnFeatureSelected, bool isSignalConnFeatureSelected)
        {
            Technology = technology;
            IsOutputFrequencyFeatureSelected = isOutputFrequencyFeatureSelected;
            IsSpeedLimitFeatureSelected = isSpeedLimitFeatureSelected;
            IsPowerConnFeatureSelected = isPowerConnFeatureSelected;
            IsSignalConnFeatureSelected = isSignalConnFeatureSelected;
        }
        public Technology Technology { get; }
        /// <summary>
        /// The selection flags stay private, so callers only see the derived "active" answers; a
        /// selected feature is reported active only if AlienMotorFeatureOperator says so for these
        /// inputs.
        /// </summary>
        private bool IsOutputFrequencyFeatureSelected { get; }
        private bool IsSpeedLimitFeatureSelected { get; }
        private bool IsPowerConnFeatureSelected { get; }
        private bool IsSignalConnFeatureSelected { get; }

        public ActiveFeatureInfo Clone()
        {
            return new ActiveFeatureInfo(Technology, IsOutputFrequencyFeatureSelected, IsSpeedLimitFeatureSelected, IsPowerConnFeatureSelected, IsSignalConnFeatureSelected);
        }

        /// <summary>
        /// The reference check is a shortcut, and the type pattern rejects null and other types.
        /// The fields compared here are the same five that GetHashCode combines, so equal instances
        /// always hash equally. A new field must be added to both methods and to Clone, or
        /// equality, hashing and copies will disagree.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj is not ActiveFeatureInfo other)
            {
                return false;
            }
            if (Technology != other.Technology)
            {
                return false;
            }
            if (IsOutputFrequencyFeatureSelected != other.IsOutputFrequencyFeatureSelected)
            {
                return false;
            }
            if (IsSpeedLimitFeatureSelected != other.IsSpeedLimitFeatureSelected)
            {
                return false;
            }
            if (IsPowerConnFeatureSelected != other.IsPowerConnFeatureSelected)
            {
                return false;
            }
            if (IsSignalConnFeatureSelected != other.IsSignalConnFeatureSelected)
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Technology, IsOutputFrequencyFeatureSelected, IsSpeedLimitFeatureSelected, IsPowerConnFeatureSelected, IsSignalConnFeatureSelected);
        }

        /// <summary>
        /// This is the only query that passes just the selection flag. The speed-limit,
        /// power-connection and signal-connection queries also pass Technology, so their result can
        /// change with the motor type.
        /// </summary>
        public bool IsOutputPulseFrequencyFeatureActive()
        {
            return AlienMotorFeatureOperator.GetOutputPulseFrequencyIsActive(IsOutputFrequencyFeatureSelected);
        }

        public bool IsSpeedLimitFeatureActive()
        {
            return AlienMotorFeatureOperator.GetSpeedLimitMaxInducedVoltageIsActive(Technology, IsSpeedLimitFeatureSelected);
        }

        public bool IsPowerConnFeatureActive()
        {
            return AlienMotorFeatureOperator.GetPowerConnIsActive(Technology, IsPowerConnFeatureSelected);
        }

        public bool IsSignalConnFeatureActive()
        {
            return AlienMotorFeatureOperator.GetSignalConnIsActive(Technology, IsSignalConnFeatureSelected);
        }
    }
}
