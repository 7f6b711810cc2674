/*
 * Stores the description, two lengths, a comment and a custom marker of an extra DriveCliq
 * article, all read-only after construction. Values come from the full constructor, from the
 * parameterless one with empty strings, zero lengths and IsCustom true, or from serialization:
 * GetObjectData writes the five values under their property names and the SerializationInfo
 * constructor reads them back by the same names. Equality compares the strings and the flag
 * exactly and the lengths through Double.IsEqual.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.DQ.DomainModel;

[Serializable]
public class DriveCliqAdditionalArticleData : ICloneable<DriveCliqAdditionalArticleData>, ISerializable,
                                              IEquatable<DriveCliqAdditionalArticleData>
{
    public string Description { get; }

    public SZDouble CustomLength { get; }

    public SZDouble ConfiguratorLength { get; }

    public string Comment { get; }

    public bool IsCustom { get; }

    public DriveCliqAdditionalArticleData(string description, SZDouble customLength, SZDouble configuratorLength,
                                          string comment, bool isCustom)
    {
        Description = description;
        CustomLength = customLength;
        ConfiguratorLength = configuratorLength;
        Comment = comment;
        IsCustom = isCustom;
    }

    public DriveCliqAdditionalArticleData()
    {
        Description = String.Empty;
        CustomLength = new SZDouble(0);
        ConfiguratorLength = new SZDouble(0);
        Comment = String.Empty;
        IsCustom = true;
    }

    public DriveCliqAdditionalArticleData(SerializationInfo info, StreamingContext context)
    {
        // Walks the stored entries instead of reading fixed keys, so a missing entry leaves its
        // property at its default (null strings, false flag) rather than throwing, and unknown
        // names are skipped.
        var entries = info.GetEnumerator();

        while (entries.MoveNext())
        {
            var entry = entries.Current;
            switch (entry.Name)
            {
                case nameof(Description):
                    Description = (string) info.GetValue(nameof(Description), typeof(string));
                    break;
                case nameof(CustomLength):
                    CustomLength = (SZDouble) info.GetValue(nameof(CustomLength), typeof(SZDouble));
                    break;
                case nameof(ConfiguratorLength):
                    ConfiguratorLength = (SZDouble) info.GetValue(nameof(ConfiguratorLength), typeof(SZDouble));
                    break;
                case nameof(Comment):
                    Comment = (string) info.GetValue(nameof(Comment), typeof(string));
                    break;
                case nameof(IsCustom):
                    IsCustom = (bool) info.GetValue(nameof(IsCustom), typeof(bool));
                    break;
            }
        }
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as DriveCliqAdditionalArticleData);
    }

    public bool Equals(DriveCliqAdditionalArticleData other)
    {
        // A null argument or an object of another type fails at the first check.
        return other != null &&
               Description == other.Description &&
               Double.IsEqual(CustomLength, other.CustomLength) &&
               Double.IsEqual(ConfiguratorLength, other.ConfiguratorLength) &&
               Comment == other.Comment &&
               IsCustom == other.IsCustom;
    }

    public DriveCliqAdditionalArticleData Clone()
    {
        // Builds the copy from the current values through the full constructor.
        return new DriveCliqAdditionalArticleData(Description, CustomLength, ConfiguratorLength, Comment, IsCustom);
    }

    public override int GetHashCode()
    {
        // Lengths are left out because Equals compares them within a tolerance.
        return HashCode.Combine(Description, Comment, IsCustom);
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Rejects a null info before any value is written.
        if (info == null)
            throw new ArgumentNullException("serialization info is null");

        // The names written here must stay identical to the case labels in the deserialization
        // constructor, or that value is silently dropped on read.
        info.AddValue(nameof(Description), Description);
        info.AddValue(nameof(CustomLength), CustomLength);
        info.AddValue(nameof(ConfiguratorLength), ConfiguratorLength);
        info.AddValue(nameof(Comment), Comment);
        info.AddValue(nameof(IsCustom), IsCustom);
    }
}
