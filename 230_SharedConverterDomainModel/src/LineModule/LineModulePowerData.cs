/*
 * Holds the maximum and continuous power of a line module together with their regenerative
 * counterparts, compared with Double.IsEqual and copied with Clone.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainModel.LineModule;

public class LineModulePowerData(
    double maxPower,
    double continuousPower,
    double maxPowerRegenerative,
    double continuousPowerRegenerative)
    : EqualityComparerBase<LineModulePowerData>, ICloneable<LineModulePowerData>
{
    public double MaxPower { get; } = maxPower;
    public double MaxPowerRegenerative { get; } = maxPowerRegenerative;
    public double ContinuousPower { get; } = continuousPower;
    public double ContinuousPowerRegenerative { get; } = continuousPowerRegenerative;

    /// <summary>
    /// The constructor expects max, continuous, max regenerative, then continuous regenerative,
    /// which differs from the property order above; the arguments here follow the constructor, and
    /// swapping them would silently exchange values.
    /// </summary>
    public LineModulePowerData Clone()
    {
        return new LineModulePowerData(MaxPower, ContinuousPower, MaxPowerRegenerative, ContinuousPowerRegenerative);
    }

    public override bool Equals(object? obj)
    {
        if (obj is not LineModulePowerData other)
        {
            return false;
        }

        if (!Double.IsEqual(MaxPower, other.MaxPower))
        {
            return false;
        }

        if (!Double.IsEqual(ContinuousPower, other.ContinuousPower))
        {
            return false;
        }

        if (!Double.IsEqual(MaxPowerRegenerative, other.MaxPowerRegenerative))
        {
            return false;
        }

        if (!Double.IsEqual(ContinuousPowerRegenerative, other.ContinuousPowerRegenerative))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Folds the four values in the order Equals checks them, starting from a fixed seed and
    /// multiplying by a fixed factor at each step; products larger than an int wrap around under
    /// default unchecked arithmetic.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = -1736463122;
        hashCode = hashCode * -1521134275 + MaxPower.GetHashCode();
        hashCode = hashCode * -1521134275 + ContinuousPower.GetHashCode();
        hashCode = hashCode * -1521134275 + MaxPowerRegenerative.GetHashCode();
        hashCode = hashCode * -1521134275 + ContinuousPowerRegenerative.GetHashCode();
        return hashCode;
    }
}
