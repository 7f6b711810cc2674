/*
 * Wraps a collection of per-axis validation items. It serializes through a single named entry and
 * compares two instances by their items.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System.Runtime.Serialization;

namespace Shared.Converter.DomainModel.LineModule.Validation;

[Serializable]
public class AxisValidationStatus : EqualityComparerBase<AxisValidationStatus>, ISerializable, IEquatable<AxisValidationStatus>
{
    public IEnumerable<AxisValidationStatusItem> AxisValidationStatusList { get; }

    /// <summary>
    /// Starts with an empty list, so Equals and GetHashCode always have a sequence to enumerate.
    /// </summary>
    public AxisValidationStatus()
    {
        AxisValidationStatusList = new List<AxisValidationStatusItem>();
    }

    /// <summary>
    /// The sequence is stored by reference, not copied, so later changes to a mutable source
    /// collection show through this instance.
    /// </summary>
    public AxisValidationStatus(IEnumerable<AxisValidationStatusItem> axisValidationStatusList)
    {
        AxisValidationStatusList = axisValidationStatusList;
    }

    /// <summary>
    /// Only an entry named AxisValidationStatusList is read; if it is absent the property is never
    /// assigned and stays null.
    /// </summary>
    public AxisValidationStatus(SerializationInfo info, StreamingContext context)
    {
        var entryEnum = info.GetEnumerator();
        while (entryEnum.MoveNext())
        {
            var entry = entryEnum.Current;

            if (entry.Name == nameof(AxisValidationStatusList))
            {
                AxisValidationStatusList = (IEnumerable<AxisValidationStatusItem>)info.GetValue(nameof(AxisValidationStatusList),
                    typeof(List<AxisValidationStatusItem>));
            }
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info is null) throw new ArgumentNullException(nameof(info), "serialization info is null");
        // The entry name written here must match the name the deserialization constructor looks
        // for.
        info.AddValue(nameof(AxisValidationStatusList), AxisValidationStatusList, typeof(IEnumerable<AxisValidationStatusItem>));
    }

    public bool Equals(AxisValidationStatus? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        return AxisValidationStatusList.SequenceEqualsSafeOrderNoMatters(other.AxisValidationStatusList);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as AxisValidationStatus);
    }

    public override int GetHashCode() => HashCode.Combine(AxisValidationStatusList.GetEnumerableHashCode());
}
