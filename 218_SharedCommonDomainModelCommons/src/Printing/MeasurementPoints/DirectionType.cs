namespace Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;

/// <summary>
/// Represents the direction types for the different intervals of the load points.
/// </summary>
public enum DirectionType
{
	/// <summary>
	/// The load point goes forward.
	/// </summary>
	Forward,

	/// <summary>
	/// The load point goes backward.
	/// </summary>
	Backward,

	/// <summary>
	/// The load point has pause time.
	/// </summary>
	Pause,
}
