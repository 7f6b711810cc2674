/*
 * Describes one selectable option by a name, a checked flag and a list of series ids. Equality
 * covers all three fields, and cloning makes a shallow copy.
 */
using System.Runtime.Serialization;

namespace Shared.Common.DomainModel.Commons.Axis;
[Serializable]
public class PossibleOptionBase : ICloneable<PossibleOptionBase>
{
    public bool IsChecked { get; set; }
    public IReadOnlyList<int> SeriesIds { get; set; }
    public string Name { get; set; }

    /// <summary>
    /// Returns a new instance in the same state as the parameterless constructor; the empty id
    /// array is the shared Array.Empty instance.
    /// </summary>
    public static PossibleOptionBase GetDefaultOptionBase()
    {
        return new PossibleOptionBase("Default Option", Array.Empty<int>(), false);
    }
    
    public PossibleOptionBase()
    {
        Name = "Default Option";
        SeriesIds = Array.Empty<int>();
        IsChecked = false;
    }

    public PossibleOptionBase(string name, IReadOnlyList<int> seriesIds, bool isChecked)
    {
        Name = name;
        SeriesIds = seriesIds;
        IsChecked = isChecked;
    }


    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue(nameof(IsChecked), IsChecked, IsChecked.GetType());
        info.AddValue(nameof(SeriesIds), SeriesIds, SeriesIds.GetType());
        info.AddValue(nameof(Name), Name, Name.GetType());
    }

    /// <summary>
    /// Explicit implementation, so Clone can only be reached through an
    /// ICloneable&lt;PossibleOptionBase&gt; reference. The new option shares the same SeriesIds
    /// list object.
    /// </summary>
    PossibleOptionBase ICloneable<PossibleOptionBase>.Clone()
    {
        var isChecked = this.IsChecked;
        return new PossibleOptionBase(this.Name, this.SeriesIds, isChecked);
    }


    public override bool Equals(object obj) => Equals(obj as PossibleOptionBase);

    /// <summary>
    /// Has no reference shortcut and returns false for null. SeriesIds is compared by content,
    /// which matches GetEnumerableHashCode in GetHashCode.
    /// </summary>
    public bool Equals(PossibleOptionBase other)
    {
        return other is not null &&
               this.IsChecked == other.IsChecked &&
               this.SeriesIds.SequenceEqualSafe(other.SeriesIds) &&
               this.Name == other.Name;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(this.IsChecked, this.SeriesIds.GetEnumerableHashCode(), this.Name);
    }
}
