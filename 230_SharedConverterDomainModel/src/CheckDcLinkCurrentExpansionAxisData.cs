/*
 * Carries three immutable values for a DC link current check involving expansion axes: the line
 * module DC link current, the summed currents of the expansion motor modules, and the number of
 * expansion axes. All are set once in the constructor, and Clone and Equals work from these three
 * values only.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel;

public class CheckDcLinkCurrentExpansionAxisData : EqualityComparerBase<CheckDcLinkCurrentExpansionAxisData>, ICloneable<CheckDcLinkCurrentExpansionAxisData>
{
    public SZDouble LineModuleDcLinkCurrent { get; }

    public SZDouble ExpansionMotorModuleCurrentsSum { get; }

    public int NumberOfExpansionAxes { get; }

    public CheckDcLinkCurrentExpansionAxisData(
        SZDouble lineModuleDcLinkCurrent,
        SZDouble expansionMotorModuleCurrentsSum,
        int numberOfExpansionAxes)
    {
        LineModuleDcLinkCurrent = lineModuleDcLinkCurrent;
        ExpansionMotorModuleCurrentsSum = expansionMotorModuleCurrentsSum;
        NumberOfExpansionAxes = numberOfExpansionAxes;
    }

    /// <summary>
    /// Builds a new instance from the current three property values; the SZDouble values are passed
    /// on as they are, not rebuilt.
    /// </summary>
    public CheckDcLinkCurrentExpansionAxisData Clone()
    {
        return new CheckDcLinkCurrentExpansionAxisData(LineModuleDcLinkCurrent, ExpansionMotorModuleCurrentsSum, NumberOfExpansionAxes);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not CheckDcLinkCurrentExpansionAxisData other)
        {
            return false;
        }

        // Both currents are compared with ObjectsEqual rather than ==, while the axis count below
        // is compared exactly.
        if (!LineModuleDcLinkCurrent.ObjectsEqual(other.LineModuleDcLinkCurrent))
        {
            return false;
        }

        if (!ExpansionMotorModuleCurrentsSum.ObjectsEqual(other.ExpansionMotorModuleCurrentsSum))
        {
            return false;
        }

        if (NumberOfExpansionAxes != other.NumberOfExpansionAxes)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(LineModuleDcLinkCurrent, ExpansionMotorModuleCurrentsSum, NumberOfExpansionAxes);
    }
}
