using System;

namespace Cyravex.Annotations;

/// <summary>
/// Describes how a collection is accessed.
/// </summary>
[Flags]
public enum CollectionAccessType
{
    /// <summary>
    /// The collection is not accessed.
    /// </summary>
    None = 0,

    /// <summary>
    /// The collection content is read.
    /// </summary>
    Read = 1,

    /// <summary>
    /// The existing content of the collection is modified.
    /// </summary>
    ModifyExistingContent = 2,

    /// <summary>
    /// The collection content is updated.
    /// </summary>
    UpdatedContent = 6
}
