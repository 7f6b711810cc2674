/*
 * Holds the inputs of a power cable check for one axis: the selected motor, the summed length of
 * the selected cable parts and the number of extensions. It is compared by value and can be
 * cloned.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainServices;

public class PowerCableContextForOneAxis : EqualityComparerBase<PowerCableContextForOneAxis>, ICloneable<PowerCableContextForOneAxis>
{
    public ISelectedMotorInfo SelectedMotorInfo { get; }

    public double SumOfSelectedCableParts { get; }

    public int CountOfExtensions { get; }

    public PowerCableContextForOneAxis(ISelectedMotorInfo selectedMotorInfo, double sumOfSelectedCableParts, int countOfExtensions)
    {
        SelectedMotorInfo = selectedMotorInfo;
        SumOfSelectedCableParts = sumOfSelectedCableParts;
        CountOfExtensions = countOfExtensions;
    }

    public PowerCableContextForOneAxis Clone()
    {
        // The motor info is cloned as well, so the new context does not share that instance with
        // this one.
        return new PowerCableContextForOneAxis(SelectedMotorInfo.Clone(), SumOfSelectedCableParts, CountOfExtensions);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (this == obj)
        {
            return true;
        }

        if (obj is not PowerCableContextForOneAxis other)
        {
            return false;
        }

        if (!SelectedMotorInfo.Equals(other.SelectedMotorInfo))
        {
            return false;
        }

        // The length sum is compared with Compare.Double.IsEqual, not ==.
        if (!Compare.Double.IsEqual(SumOfSelectedCableParts, other.SumOfSelectedCableParts))
        {
            return false;
        }

        if (CountOfExtensions != other.CountOfExtensions)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(SelectedMotorInfo, SumOfSelectedCableParts, CountOfExtensions);
    }
}
