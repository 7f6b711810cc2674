namespace Shared.Common.DomainModel.Commons.Load;

using Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents a load point data.
/// </summary>
public interface ILoadPoint4MaxValues : ICloneable<ILoadPoint4MaxValues>
{
	/// <summary>
	/// Gets the work load.
	/// </summary>
	double WorkLoad { get; }

	/// <summary>
	/// Gets the work speed.
	/// </summary>
	double WorkSpeed { get; }

	/// <summary>
	/// Gets the acceleration.
	/// </summary>
	double Acceleration { get; }

	/// <summary>
	/// Gets the work load generating part due to gravity only.
	/// <para>
	/// The part with considered efficiency.
	/// </para>
	/// </summary>
	double WorkLoadDueToGravityRegenerative { get; }

	/// <summary>
	/// Gets the work load generating part due to friction only.
	/// <para>
	/// The part with considered efficiency.
	/// </para>
	/// </summary>
	double WorkLoadDueToFrictionRegenerative { get; }

	/// <summary>
	/// Gets the work load due to gravity only.
	/// </summary>
	double WorkLoadDueToGravityWithoutEfficiency { get; }

	/// <summary>
	/// Gets the work load due to friction only.
	/// </summary>
	double WorkLoadDueToFrictionWithoutEfficiency { get; }

	/// <summary>
	/// Gets the inertia.
	/// </summary>
	double Inertia { get; }

	/// <summary>
	/// Gets a value indicating whether the work load is off.
	/// </summary>
	bool IsWorkLoadOff { get; }

	/// <summary>
	/// Gets the operation index of the movement.
	/// </summary>
	int IndexOfMovement { get; }

	/// <summary>
	/// Gets the total efficiency.
	/// </summary>
	double TotalEfficiency { get; }

	/// <summary>
	/// Gets the operation mode of the axis.
	/// </summary>
	OperationMode OperationMode { get; }
}
