namespace Desktop.Common.UI.Frontend.Models;

/// <summary>
/// Class for the group properties data.
/// </summary>
public sealed class GroupPropertiesItem
{
    /// <summary>
    /// Gets the name of the group.
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Gets the id of the group.
    /// </summary>
    public required string Id { get; init; }

    /// <summary>
    /// Gets the icon data.
    /// </summary>
    /// <value><c>null</c>, if no icon is specified</value>
    public required object IconData { get; init; }

    /// <summary>
    /// Gets the type id.
    /// </summary>
    public required string TypeId { get; init; }

    /// <summary>
    /// Gets a value indicating whether this object has extensible groups.
    /// </summary>
    /// <value><c>true</c> if this instance is extensible group; otherwise, <c>false</c>.</value>
    public required bool IsExtensibleGroup { get; init; }

    /// <summary>
    /// Initializes a new instance of the GroupPropertiesItem class.
    /// </summary>
    public GroupPropertiesItem()
    {
    }
}
