/*
 * Holds the outcome of a current check: the check result and the motor technology that the checker
 * returned with it. It supports value equality and cloning.
 */
using System;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.ApplicationServices.SS_GetCurrentCheckDetails;

public class GetCurrentCheckDetailsResult : EqualityComparerBase<GetCurrentCheckDetailsResult>, ICloneable<GetCurrentCheckDetailsResult>
{
    public CurrentCheckResult Result { get; }

    public MotorTechnology MotorTechnology { get; }

    public GetCurrentCheckDetailsResult(CurrentCheckResult result, MotorTechnology motorTechnology)
    {
        Result = result;
        MotorTechnology = motorTechnology;
    }

    public GetCurrentCheckDetailsResult Clone()
    {
        // Result may be null, because the current-check service builds a result with a null Result
        // and a default MotorTechnology when the check fails. The null-conditional operator keeps
        // Clone from throwing in that case.
        return new GetCurrentCheckDetailsResult(Result?.Clone(), MotorTechnology);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GetCurrentCheckDetailsResult other)
        {
            return false;
        }

        if (!Equals(Result, other.Result))
        {
            return false;
        }

        if (MotorTechnology != other.MotorTechnology)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Result, MotorTechnology);
    }
}
