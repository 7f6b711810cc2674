/*
 * Holds the inputs for a basic power cable lookup: the candidate basic cable order numbers, the
 * chosen cable length, a current checker and the selected motor info. Instances cannot be changed
 * after construction, can be deep-copied through Clone, and compare by value. The order-number
 * list is compared element by element, in order.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Cable.ApplicationServices.SS_GetBasicPowerCables;

public class GetBasicPowerCablesInput : EqualityComparerBase<GetBasicPowerCablesInput>, ICloneable<GetBasicPowerCablesInput>
{
    /// <summary>
    /// Order matters for equality: Equals uses SequenceEqualSafe, so the same numbers in a
    /// different order make two inputs unequal.
    /// </summary>
    public IReadOnlyList<string> PossibleBasicCableOrderNumbers { get; }

    public double SelectedCableLength { get; }

    public ICurrentChecker CurrentChecker { get; }
    public ISelectedMotorInfo SelectedMotorInfo { get; }

    public GetBasicPowerCablesInput(IReadOnlyList<string> possibleBasicCableOrderNumbers, double selectedCableLength, ICurrentChecker currentChecker, ISelectedMotorInfo selectedMotorInfo)
    {
        PossibleBasicCableOrderNumbers = possibleBasicCableOrderNumbers;
        SelectedCableLength = selectedCableLength;
        CurrentChecker = currentChecker;
        SelectedMotorInfo = selectedMotorInfo;
    }

    /// <summary>
    /// Copies the order numbers into a new List and clones both collaborators, so the copy shares
    /// no list with this instance. CurrentChecker and SelectedMotorInfo must be non-null, because
    /// Clone is called on them directly.
    /// </summary>
    public GetBasicPowerCablesInput Clone()
    {
        return new GetBasicPowerCablesInput(new List<string>(PossibleBasicCableOrderNumbers), SelectedCableLength, CurrentChecker.Clone(), SelectedMotorInfo.Clone());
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

        if (obj is not GetBasicPowerCablesInput other)
        {
            return false;
        }

        if (!PossibleBasicCableOrderNumbers.SequenceEqualSafe(other.PossibleBasicCableOrderNumbers))
        {
            return false;
        }

        // The cable length is compared through Double.IsEqual, not with the == operator.
        if (!Double.IsEqual(SelectedCableLength, other.SelectedCableLength))
        {
            return false;
        }

        if (!Equals(CurrentChecker, other.CurrentChecker))
        {
            return false;
        }

        if (!Equals(SelectedMotorInfo, other.SelectedMotorInfo))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(PossibleBasicCableOrderNumbers.GetEnumerableHashCode(), SelectedCableLength, CurrentChecker, SelectedMotorInfo);
    }
}
