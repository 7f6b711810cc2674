/*
 * Holds the inputs for a current check of one base power cable: the current checker to run and the
 * cable's order number. Instances cannot be changed after construction, can be deep-copied and
 * compare by value.
 */
using System;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetCurrentCheckDetails;

public class GetCurrentCheckDetailsInput : EqualityComparerBase<GetCurrentCheckDetailsInput>, ICloneable<GetCurrentCheckDetailsInput>
{
    public ICurrentChecker CurrentChecker { get; }

    public string BasePowerCableOrderNumber { get; }

    /// <summary>
    /// The cableOrderNumber parameter is stored as BasePowerCableOrderNumber. It may be null or
    /// empty; the service then passes a null cable to the check.
    /// </summary>
    public GetCurrentCheckDetailsInput(ICurrentChecker currentChecker, string cableOrderNumber)
    {
        CurrentChecker = currentChecker;
        BasePowerCableOrderNumber = cableOrderNumber;
    }

    public GetCurrentCheckDetailsInput Clone()
    {
        // CurrentChecker must be non-null here because Clone is called on it directly. The order
        // number string is reused as it is.
        return new GetCurrentCheckDetailsInput(CurrentChecker.Clone(), BasePowerCableOrderNumber);
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GetCurrentCheckDetailsInput other)
        {
            return false;
        }

        if (!Equals(CurrentChecker, other.CurrentChecker))
        {
            return false;
        }

        if (!Equals(BasePowerCableOrderNumber, other.BasePowerCableOrderNumber))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(CurrentChecker, BasePowerCableOrderNumber);
    }
}
