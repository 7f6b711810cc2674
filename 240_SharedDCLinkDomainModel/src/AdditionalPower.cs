/*
 * Holds one additional power entry: an id, a description, optional continuous and maximum power
 * values, and a validity flag. It supports value equality, cloning and custom serialization.
 * GetObjectData writes each member under its property name, and the private constructor reads
 * those same keys back, falling back to defaults where a stored value is null.
 */
namespace Shared.DCLink.DomainModel;

using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using System;
using System.Runtime.Serialization;

[Serializable]
public sealed class AdditionalPower : ICloneable<AdditionalPower>, ISerializable, IEquatable<AdditionalPower>
{
    public int       Id               { get; set; }
    public string    Description      { get; set; }

    public SZDouble? ContinuousPower  { get; set; }
    public SZDouble? MaxPower         { get; set; }

    /// <summary>
    /// The user can specify inputs that do not make valid nodes when combined with network type etc. These are
    /// just ignored by the rest of the algo but are still kept for UI and serialization.
    /// </summary>
    public bool IsValid { get; set; }

    /// <summary>
    /// A new entry starts with an empty description and counts as valid until it is marked
    /// otherwise.
    /// </summary>
    public AdditionalPower()
    {
        Description = string.Empty;
        IsValid = true;
    }

    /// <summary>
    /// The keys come from nameof, so renaming a property changes the key, and reading data written
    /// under the old name would then fail.
    /// </summary>
    private AdditionalPower (SerializationInfo info, StreamingContext context)
    {
        Id               = (int) (info.GetValue(nameof(Id), typeof(int)) ?? 0);
        Description      = (string) (info.GetValue(nameof(Description), typeof(string)) ?? String.Empty);

        ContinuousPower  = (SZDouble?) info.GetValue(nameof(ContinuousPower), typeof(SZDouble?));
        MaxPower         = (SZDouble?) info.GetValue(nameof(MaxPower), typeof(SZDouble?));

        IsValid          = (bool?) (info.GetValue(nameof(IsValid), typeof(bool))) ?? true;
    }

    /// <summary>
    /// The hash uses the same five members that Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(Id, Description, ContinuousPower, MaxPower, IsValid);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as AdditionalPower);
    }

    public bool Equals(AdditionalPower? other)
    {
        // A null other gives false, and the two power values are compared with IsEqual rather than
        // ==.
        return other is not null &&
               Id == other.Id &&
               Description == other.Description &&
               ContinuousPower.IsEqual(other.ContinuousPower) &&
               MaxPower.IsEqual(other.MaxPower) &&
               IsValid == other.IsValid;

    }

    /// <summary>
    /// The object initializer overwrites the defaults set by the public constructor, so every
    /// member is copied across as it stands.
    /// </summary>
    public AdditionalPower Clone ()
    {
        return new AdditionalPower()
        {
            Id               = Id,
            Description      = Description,
            ContinuousPower  = ContinuousPower,
            MaxPower         = MaxPower,
            IsValid          = IsValid,
        };
    }

    /// <summary>
    /// The declared types here must match the types the deserialization constructor asks for when
    /// it reads the values back.
    /// </summary>
    public void GetObjectData (SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        info.AddValue(nameof(Id), Id, typeof(int));
        info.AddValue(nameof(Description), Description, typeof(string));

        info.AddValue(nameof(ContinuousPower), ContinuousPower, typeof(SZDouble?));
        info.AddValue(nameof(MaxPower), MaxPower, typeof(SZDouble?));

        info.AddValue(nameof(IsValid), IsValid, typeof(bool));
    }
}
