using System.Diagnostics.CodeAnalysis;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Represents a single additional load point with calculated values in 
/// persisted format.
/// </summary>
public record PersistedAdditionalLoadPoint
{
	/// <summary>
    /// Gets the load's rotation speed up to which this load segment is valid
    /// (= n-value).
	/// </summary>
	public required PersistedNullablePinnableDouble LoadSpeed { get; init; }

	/// <summary>
	/// Gets the base load torque that is required during normal operations 
    /// (load cycle duration below M1 duration).
	/// </summary>
	public required PersistedNullablePinnableDouble BaseLoadTorque { get; init; }

	/// <summary>
	/// Gets the overload torque that is required during regularly occuring 
    /// overloads (load cycle duration above M1 duration).
	/// </summary>
	public required PersistedNullablePinnableDouble OverloadTorque { get; init; }

	/// <summary>
	/// Gets the base load power that is required during normal operations.
	/// </summary>
	/// <value>
	/// The base load power.
	/// </value>
	public required PersistedNullablePinnableDouble BaseLoadPower { get; init; }

	/// <summary>
	/// Gets the overload power that is required during regularly occuring 
    /// overloads.
	/// </summary>
	/// <value>
	/// The base overload power.
	/// </value>
	public required PersistedNullablePinnableDouble OverloadPower { get; init; }

	/// <summary>
	/// Gets a value indicating whether that's valid in the data. Invalid 
    /// additional load points stay in the characteristic data values due to 
    /// undo/redo functionality.
	/// </summary>
	/// <value>
	/// A value indicating whether the additional load point is valid.
	/// </value>
	public required bool IsValid { get; init; }

	/// <summary>
	/// Gets the current index of this <see cref="PersistedAdditionalLoadPoint"/>.
	/// </summary>
	/// <value>
	/// Additional load point index.
	/// </value>
	public required int Index { get; init; }
}
