/*
 * Wraps the ramp-up result from the ramp-up service so that it can be copied and compared by
 * value. The wrapped result may be null, because the service returns that when it rejects its
 * input. Clone, Equals and GetHashCode all handle that case, and the hash uses the same single
 * field that Equals compares.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.RampUp;

namespace Shared.Common.ApplicationServices.General.SS_CalculateRampUp
{
    /// <summary>
    /// result object for the <see cref="ISS_CalculateRampUp"/> service.
    /// </summary>
    public class CalculateRampUpResult : EqualityComparerBase<CalculateRampUpResult>, ICloneable<CalculateRampUpResult>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CalculateRampUpResult(RampUpResult rampUpResult)
        {
            RampUpResult = rampUpResult;
        }

        /// <summary>
        /// Ramp-up result
        /// </summary>
        public RampUpResult RampUpResult { get; }

        /// <inheritdoc cref="ICloneable{T}.Clone"/>
        public CalculateRampUpResult Clone()
        {
            // The null-conditional keeps a null result null in the copy; otherwise the copy wraps
            // whatever RampUpResult.Clone returns.
            return new CalculateRampUpResult(RampUpResult?.Clone());
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            var objAsCalculateRampUpResult = obj as CalculateRampUpResult;
            // The as cast yields null for any other type, so comparing with a different type
            // returns false here.
            if (objAsCalculateRampUpResult is null)
            {
                return false;
            }
            // The default comparer treats two null results as equal, so two wrappers of null
            // compare equal.
            if (!EqualityComparer<RampUpResult>.Default.Equals(RampUpResult, objAsCalculateRampUpResult.RampUpResult))
            {
                return false;
            }
            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return HashCode.Combine(RampUpResult);
        }
    }
}
