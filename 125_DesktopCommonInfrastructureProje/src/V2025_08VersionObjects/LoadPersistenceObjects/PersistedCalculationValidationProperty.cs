namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Class representing required calculation input minimum and maximum properties.
/// </summary>
public sealed record PersistedCalculationValidationProperty
{
	/// <summary>
	/// Gets the minimum allowed value for a property.
	/// </summary>
	/// <value>The minimum allowed value.</value>
	public double MinValue { get; init; }

	/// <summary>
	/// Gets the maximum allowed value for a property.
	/// </summary>
	/// <value>The maximum allowed value.</value>
	public double MaxValue { get; init; }
}
