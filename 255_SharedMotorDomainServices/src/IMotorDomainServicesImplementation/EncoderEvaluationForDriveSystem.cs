/*
 * Reports no encoder capacity for a drive system: every count is zero and DRIVE-CLiQ encoders are
 * not allowed. The class holds no state, so any two instances compare equal and share one constant
 * hash.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    public class EncoderEvaluationForDriveSystem : EqualityComparerBase<EncoderEvaluationForDriveSystem>,
        IEncoderEvaluation, ICloneable<IEncoderEvaluation>
    {
        public IEncoderEvaluation Clone()
        {
            return new EncoderEvaluationForDriveSystem();
        }

        public int MaxCount()
        {
            return 0;
        }

        public int MaxCountForDQ()
        {
            return 0;
        }

        public int MaxCountPerAxis()
        {
            return 0;
        }

        public bool DriveCliqEncoderAllowed()
        {
            return false;
        }

        /// <summary>
        /// Equality depends only on the runtime type, because there are no fields to compare.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (obj is not EncoderEvaluationForDriveSystem other)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // A constant hash is consistent with Equals, since all instances are equal.
            return 28729;
        }
    }
}
