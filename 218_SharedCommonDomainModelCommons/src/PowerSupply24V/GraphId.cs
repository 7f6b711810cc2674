using System.Diagnostics;
using Newtonsoft.Json;

namespace Shared.Common.DomainModel.Commons.PowerSupply24V;

/// <summary>
/// Represents an identifier for a graph to understand if two graphs are identical or not, regardless of any
/// blocks setting. Which means if the users have added or removed blocks along the way in the workflow.
/// </summary>
[DebuggerDisplay("{Base}, {Extra}")]
public record GraphId
{
    /// <summary>
    /// Both parts start as empty strings, never null.
    /// </summary>
    public GraphId() : this(string.Empty, string.Empty) { }
    public GraphId(string id) : this(id, string.Empty) { }

    /// <summary>
    /// Newtonsoft.Json builds instances through this constructor, matching JSON properties to its
    /// parameters by name.
    /// </summary>
    [JsonConstructor]
    public GraphId(string @base, string extra)
    {
        Base = @base;
        Extra = extra;
    }

    public string Base { get; init; }
    public string Extra { get; init; }
}
