namespace Shared.Common.DomainModel.Commons.Load;

/// <summary>
/// Represents the calculated torque with MCC points.
/// </summary>
public interface ICalculatedLoadPoints : ICloneable<ICalculatedLoadPoints>
{
	bool FrictionInBreak { get; set; }

	/// <summary>
	/// The setter lets callers replace the whole list rather than only edit its entries.
	/// </summary>
	LoadPointList LoadPoints { get; set; }
}
