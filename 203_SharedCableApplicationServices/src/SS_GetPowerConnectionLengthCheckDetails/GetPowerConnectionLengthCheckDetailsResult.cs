/*
 * Carries the answer of the power connection length check as one optional LengthCheckResult. The
 * service fills it with the checker's verdict and the lengths it used, and puts null there when it
 * runs no check. Clone and value equality work on that single member.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Cable.ApplicationServices.SS_GetPowerConnectionLengthCheckDetails
{
    public class GetPowerConnectionLengthCheckDetailsResult : EqualityComparerBase<GetPowerConnectionLengthCheckDetailsResult>, ICloneable<GetPowerConnectionLengthCheckDetailsResult>
    {
        /// <summary>
        /// Null means no check result was produced.
        /// </summary>
        public LengthCheckResult? CheckResult { get; }

        public GetPowerConnectionLengthCheckDetailsResult(
            LengthCheckResult? checkResult)
        {
            CheckResult = checkResult;
        }

        /// <summary>
        /// The null-conditional keeps a null result null in the copy. Otherwise the result is
        /// copied through its own Clone.
        /// </summary>
        public GetPowerConnectionLengthCheckDetailsResult Clone()
        {
            return new GetPowerConnectionLengthCheckDetailsResult(
                checkResult: CheckResult?.Clone());
        }

        #region Equals and GetHashCode Members

        public override bool Equals(Object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (obj is not GetPowerConnectionLengthCheckDetailsResult objAsT)
            {
                return false;
            }

            // Two results without a check result are equal. Otherwise LengthCheckResult's Equals
            // decides.
            if (!EqualityComparer<LengthCheckResult?>.Default.Equals(CheckResult, objAsT.CheckResult))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the only member that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                CheckResult);
        }

        #endregion Equals and GetHashCode Members
    }
}
