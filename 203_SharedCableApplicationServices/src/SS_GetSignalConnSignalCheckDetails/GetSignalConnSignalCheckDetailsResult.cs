/*
 * Holds the outcome of the signal check for one cable connection: four separate validation results
 * plus an aggregate OverallSignalConnValidationResult. One constructor fills every field from a
 * single value, which the service uses to report Unknown throughout when the motor or converter
 * selection is missing; the other takes each result individually. Equality and hashing both cover
 * all five members, so they stay consistent with each other.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails;

public class GetSignalConnSignalCheckDetailsResult : EqualityComparerBase<GetSignalConnSignalCheckDetailsResult>, ICloneable<GetSignalConnSignalCheckDetailsResult>
{
    public ValidationResult OkConnectionValidAndSupported { get; }
    public ValidationResult OkCableSuitableForConnection { get; }
    public ValidationResult OkSignalInterface { get; }
    public ValidationResult OkDriveCliqEncoderAllowed { get; }
    public OverallSignalConnValidationResult OverallSignalCheckResult { get; }
    
    /// <summary>
    /// Every field, including the aggregate built from the same value, carries result; e.g. passing
    /// Unknown yields Unknown in all four properties and an aggregate constructed from Unknown.
    /// </summary>
    public GetSignalConnSignalCheckDetailsResult(ValidationResult result)
    {
        OkConnectionValidAndSupported = result;
        OkCableSuitableForConnection = result;
        OkSignalInterface = result;
        OkDriveCliqEncoderAllowed = result;
        OverallSignalCheckResult = new OverallSignalConnValidationResult(result);
    }

    /// <summary>
    /// Used by the service for a full check, with each per-cable result and the aggregate computed
    /// separately.
    /// </summary>
    public GetSignalConnSignalCheckDetailsResult(ValidationResult okConnectionValidAndSupported,
        ValidationResult okCableSuitableForConnection,
        ValidationResult okSignalInterface,
        ValidationResult okDriveCliqEncoderAllowed,
        OverallSignalConnValidationResult overallSignalCheckResult)
    {
        OkConnectionValidAndSupported = okConnectionValidAndSupported;
        OkCableSuitableForConnection = okCableSuitableForConnection;
        OkSignalInterface = okSignalInterface;
        OkDriveCliqEncoderAllowed = okDriveCliqEncoderAllowed;
        OverallSignalCheckResult = overallSignalCheckResult;
    }
    
    public GetSignalConnSignalCheckDetailsResult Clone()
    {
        // The four ValidationResult values are passed along unchanged; only the aggregate is
        // cloned, so OverallSignalCheckResult must not be null here.
        return new GetSignalConnSignalCheckDetailsResult(OkConnectionValidAndSupported,
            OkCableSuitableForConnection,
            OkSignalInterface,
            OkDriveCliqEncoderAllowed,
            OverallSignalCheckResult.Clone());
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

        if (!(obj is GetSignalConnSignalCheckDetailsResult x))
        {
            return false;
        }

        // The four plain results are compared with !=, and the aggregate through
        // EqualityComparer.Default, which tolerates null on either side.
        if (OkConnectionValidAndSupported != x.OkConnectionValidAndSupported)
        {
            return false;
        }

        if (OkCableSuitableForConnection != x.OkCableSuitableForConnection)
        {
            return false;
        }

        if (OkSignalInterface != x.OkSignalInterface)
        {
            return false;
        }

        if (OkDriveCliqEncoderAllowed != x.OkDriveCliqEncoderAllowed)
        {
            return false;
        }

        if (!EqualityComparer<OverallSignalConnValidationResult>.Default.Equals(OverallSignalCheckResult, x.OverallSignalCheckResult))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // Uses the same five members as Equals.
        return HashCode.Combine(OkConnectionValidAndSupported,
            OkCableSuitableForConnection,
            OkSignalInterface,
            OkDriveCliqEncoderAllowed,
            OverallSignalCheckResult);
    }
}
