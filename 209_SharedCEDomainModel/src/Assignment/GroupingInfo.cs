using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainModel.Assignment;

/// <summary>
/// Immutable information about a drive object group
/// </summary>
public sealed class GroupingInfo : IEquatable<GroupingInfo>, ICloneable<GroupingInfo>
{
    /// <summary>Gets the name</summary>
    public string Name { get; }

    /// <summary>Gets the Id</summary>
    public string Id { get; }

    /// <summary>Gets the type of grouping</summary>
    public GroupType GroupType { get; }

    /// <summary>Gets the (full) name of the group</summary>
    public string FullName { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="GroupingInfo"/> class.
    /// </summary>
    /// <param name="name">The new name.</param>
    /// <param name="id">The Id.</param>
    /// <param name="groupType">The new type.</param>
    public GroupingInfo(string name, string id, GroupType groupType)
    {
        Name = name;
        Id = id;
        GroupType = groupType;
        // FullName falls back to name here. Equals and GetHashCode also compare FullName, so this
        // instance matches one built by the four-argument constructor only when that fullName
        // equals name.
        FullName = name;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GroupingInfo"/> class.
    /// </summary>
    /// <param name="name">The new name.</param>
    /// <param name="fullName">The (full) name of the group.</param>
    /// <param name="id">The Id.</param>
    /// <param name="groupType">The new type.</param>
    public GroupingInfo(string name, string fullName, string id,
        GroupType groupType)
    {
        // Argument order differs from the three-argument constructor: fullName comes before id.
        // Both are strings, so a call with the two swapped still compiles.
        Name = name;
        FullName = fullName;
        Id = id;
        GroupType = groupType;
    }

    /// <inheritdoc />
    public bool Equals([AllowNull] GroupingInfo other) =>
        other != null &&
        Name == other.Name &&
        Id == other.Id &&
        GroupType == other.GroupType &&
        FullName == other.FullName;

    /// <inheritdoc />
    public override bool Equals(object? obj) => Equals(obj as GroupingInfo);

    /// <inheritdoc />
    public override int GetHashCode() =>
        HashCode.Combine(Id, Name, GroupType, FullName);

    /// <inheritdoc />
    public override string ToString() => Name;

    /// <inheritdoc />
    public GroupingInfo Clone() => new(Name?.Clone() as string,
        FullName?.Clone() as string, Id?.Clone() as string, GroupType);
}
