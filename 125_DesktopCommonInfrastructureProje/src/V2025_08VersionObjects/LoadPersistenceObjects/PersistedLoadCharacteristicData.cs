using System.Diagnostics.CodeAnalysis;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Represent the calculated values for the load characteristic in persisted format.
/// </summary>
public record PersistedLoadCharacteristicData
{
	/// <summary>
    /// Gets the load's rotation speed at which the load characteristic consists of the 
    /// minimum load speed and maximum load speed.
	/// </summary>
	/// <value>Load speed.</value>
	public required PersistedNullablePinnableDouble MinLoadSpeed { get; init; }

	/// <summary>
    /// Gets the load's corner speed that is the intersection point between 
    /// base load torque and overload torque calculation up to the maximum 
    /// rotation speed.
	/// </summary>
	/// <value>Corner load speed.</value>
	public required PersistedNullablePinnableDouble CornerLoadSpeed { get; init; }

	/// <summary>
	/// Gets the maximum load rotation speed.
	/// </summary>
	/// <value>The maximum load speed.</value>
	public required PersistedNullablePinnableDouble MaxLoadSpeed { get; init; }

	/// <summary>
	/// Gets the load's base load torque (nBL, MomentBLZyklusEff) that is 
    /// required during normal operations (load cycle duration below 
    /// M1 duration).
	/// </summary>
	/// <value>The base load torque.</value>
	public required PersistedNullablePinnableDouble BaseLoadTorque { get; init; }

	/// <summary>
	/// Gets the load's overload torque (nr, MomentUeberlast) that is 
    /// required during regularly occuring overloads (load cycle duration 
    /// above M1 duration) at corner load speed.
	/// </summary>
	/// <value>The overload torque.</value>
	public required PersistedNullablePinnableDouble OverloadTorqueAtCornerLoadSpeed { get; init; }

	/// <summary>
	/// Gets the load's overload torque (nr, MomentUeberlast) that is 
    /// required during regularly occuring overloads (load cycle duration 
    /// above M1 duration) at maximum load speed.
	/// </summary>
	/// <value>The overload torque.</value>
	public required PersistedNullablePinnableDouble OverloadTorqueAtMaxLoadSpeed { get; init; }

	/// <summary>
	/// Gets the load's overload power (nr, LeistungEws) that is 
    /// required during regularly occuring overloads (load cycle duration 
    /// above M1 duration) at corner load speed.
	/// </summary>
	/// <value>The overload power.</value>
	public required PersistedNullablePinnableDouble OverloadPowerAtCornerLoadSpeed { get; init; }

	/// <summary>
	/// Gets the load's overload power (nr, LeistungEws) that is 
    /// required during regularly occuring overloads (load cycle duration 
    /// above M1 duration) at maximum load speed.
	/// </summary>
	/// <value>The overload power.</value>
	public required PersistedNullablePinnableDouble OverloadPowerAtMaxLoadSpeed { get; init; }

	/// <summary>
	/// Gets the defined additional load points.
	/// </summary>
	/// <value>The additional load points.</value>
	public required List<PersistedAdditionalLoadPoint> AdditionalLoadPoints { get; init; }

	/// <summary>
	/// Gets the load characteristic's load speed input type.
	/// </summary>
	/// <value>Load's input type.</value>
	public required PersistedInputType LoadCharacteristicInputType { get; init; }

	/// <summary>
	/// Gets the load's base load power that is required during normal operations.
	/// </summary>
	/// <value>
	/// The base load power.
	/// </value>
	public required PersistedNullablePinnableDouble BaseLoadPower { get; init; }

	/// <summary>
	/// Gets a value indicating whether load's characteristic data are valid and not only 
    /// default values or invalid user inputs.
	/// </summary>
	/// <value>
	/// A value indicating whether the load's characteristic data are valid.
	/// </value>
	public required bool IsValid { get; init; }

	/// <summary>
	/// Gets the load's characteristic type.
	/// </summary>
	/// <value>Load's characteristic type.</value>
	public required PersistedCharacteristicType CharacteristicType { get; init; }

	/// <summary>
	/// Gets a value indicating whether the user didn't enter additional load points 
    /// and only main load point.
	/// </summary>
	/// <value>A value indicating whether the simple selection is valid.</value>
	public required bool IsSimpleSelection { get; init; }
}
