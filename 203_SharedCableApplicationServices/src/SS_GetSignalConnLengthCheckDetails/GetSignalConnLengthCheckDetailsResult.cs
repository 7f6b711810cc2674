/*
 * Wraps the single LengthCheckResult produced by the signal connection length check service, with
 * cloning and value equality both resting on that one member.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails;

public class GetSignalConnLengthCheckDetailsResult : EqualityComparerBase<GetSignalConnLengthCheckDetailsResult>, ICloneable<GetSignalConnLengthCheckDetailsResult>
{
    public GetSignalConnLengthCheckDetailsResult(LengthCheckResult checkResult)
    {
        CheckResult = checkResult;
    }
    
    public LengthCheckResult CheckResult { get; }
    
    public GetSignalConnLengthCheckDetailsResult Clone()
    {
        // Delegates to LengthCheckResult.Clone, so CheckResult must not be null when a copy is
        // made.
        return new GetSignalConnLengthCheckDetailsResult(CheckResult.Clone());
    }
    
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

        if (!(obj is GetSignalConnLengthCheckDetailsResult x))
        {
            return false;
        }

        // Only CheckResult takes part in equality, and the hash below combines that same member,
        // which keeps the two consistent.
        if (!EqualityComparer<LengthCheckResult>.Default.Equals(CheckResult, x.CheckResult))
        {
            return false;
        }

        return true;
    }
    public override int GetHashCode()
    {
        return HashCode.Combine(CheckResult);
    }
}
