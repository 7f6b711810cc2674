namespace Shared.Common.DomainModel.Commons.Load;

using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents a collection of load points and provides access to the maximum work load, harmonic work load, and maximum work speed points of a load cycle.
/// </summary>
public interface ILoadCycle4MaxValues
{
	/// <summary>
	/// Gets the load points of the load cycle.
	/// </summary>
	/// <returns>The load points of the load cycle.</returns>
	IReadOnlyList<ILoadPoint4MaxValues> LoadPoints4MaxValues { get; }

	/// <summary>
	/// Gets the absolute maximum work load point of the load cycle.
	/// </summary>
	/// <returns>The absolute maximum work load point of the load cycle.</returns>
	ILoadPoint4MaxValues AbsoluteMaxWorkLoadPoint { get; }

	/// <summary>
	/// Gets the index of the point with the maximum work load.
	/// </summary>
	/// <returns>The maximum work load point.</returns>
	int Index4MaxWorkLoadPoint { get; }

	/// <summary>
	/// Gets the point with the maximum work speed.
	/// </summary>
	/// <returns>The absolute work speed point.</returns>
	ILoadPoint4MaxValues AbsoluteMaxWorkSpeedPoint { get; }

	/// <summary>
	/// Gets the index of the point with the maximum work speed.
	/// </summary>
	/// <returns>The maximum work speed point.</returns>
	int Index4MaxWorkSpeedPoint { get; }

	/// <summary>
	/// Gets the maximum power of the load cycle.
	/// </summary>
	double MaximumPower { get; }

	/// <summary>
	/// Gets the minimum work speed based on the load cycle.
	/// </summary>
	double MinimumWorkSpeed { get; }

	/// <summary>
	/// Gets a value indicating whether the load point is at a standstill with active friction load.
	/// </summary>
	/// <returns>True if the load point is at a standstill with active friction load, otherwise false.</returns>
	bool IsFrictionAtStandStill { get; }

	/// <summary>
	/// Gets the sorted load points that have a minimum distance from each other.
	/// </summary>
	/// <returns>The load points which are sorted by the magnitude "force multiplied with speed".</returns>
	IReadOnlyList<ILoadPoint4MaxValues> GetSortedLoadPointsReducedByMinDistance();

	/// <summary>
	/// Indicates whether a point with a specific index is in pause.
	/// </summary>
	/// <param name="index">The index of a load point of a load cycle.</param>
	/// <returns>Return true if it is pause.</returns>
	bool IsPointInPause(int index);
}
