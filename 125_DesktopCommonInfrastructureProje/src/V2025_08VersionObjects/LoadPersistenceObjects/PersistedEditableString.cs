using System.Diagnostics.CodeAnalysis;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Class representing a value that is editable or has been set programmatically, too.
/// </summary>
public sealed record PersistedEditableString
{
	/// <summary>
	/// Gets a value indicating whether this property could be changed (edit) by the 
    /// user or not (programmatic access).
	/// </summary>
	/// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
	public required bool IsEditable { get; init; }

	/// <summary>
	/// Gets the value of the specified property.
	/// </summary>
	/// <value>Property's value.</value>
	public required string Value { get; init; }
}
