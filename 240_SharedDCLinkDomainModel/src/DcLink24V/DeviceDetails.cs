/*
 * Immutable summary of one device's consumption together with its named sub-group consumptions and
 * a group index, with hand-written equality and hashing.
 */
using Shared.Common.DomainModel;

namespace Shared.DCLink.DomainModel.DcLink24V;

public sealed record DeviceDetails
{
    public required string DeviceName { get; init; }

    public required double Consumption { get; init; }

    public required IEnumerable<(string GroupName, double GroupConsumption)> SubConsumersWithConsumption { get; init; }

    public required int GroupIndex { get; init; }

    #region Record Type Implementation

    public bool Equals(DeviceDetails? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        // EqualityContract always matches here because the record is sealed. The sequence is
        // compared with the default comparer for IEnumerable, which calls the sequence object's
        // own Equals.
        return EqualityContract == other.EqualityContract &&
               EqualityComparer<string>.Default.Equals(DeviceName, other.DeviceName) &&
               EqualityComparer<double>.Default.Equals(Consumption, other.Consumption) &&
               EqualityComparer<IEnumerable<(string, double)>>.Default.Equals(SubConsumersWithConsumption,
                   other.SubConsumersWithConsumption) &&
               EqualityComparer<int>.Default.Equals(GroupIndex, other.GroupIndex);
    }

    public override int GetHashCode()
    {
        var code = new HashCode();

        code.Add(DeviceName);
        code.Add(Consumption);
        // The sequence goes through the GetEnumerableHashCode extension rather than being added as
        // a single object.
        code.Add(SubConsumersWithConsumption.GetEnumerableHashCode());
        code.Add(GroupIndex);

        return code.ToHashCode();
    }

    #endregion
}
