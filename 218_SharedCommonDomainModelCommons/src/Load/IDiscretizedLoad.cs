namespace Shared.Common.DomainModel.Commons.Load;

/// <summary>
/// Represents the discretized load.
/// </summary>
public interface IDiscretizedLoad : ICloneable<IDiscretizedLoad>
{
	/// <summary>
	/// Gets or sets the number of sections.
	/// </summary>
	long NumberOfSections { get; set; }

	/// <summary>
	/// Gets or sets the discretized sections.
	/// </summary>
	IDiscretizedSections DiscretizedSections { get; set; }

	/// <summary>
	/// Gets or sets the value of delta-T.
	/// </summary>
	double DeltaT { get; set; }

	/// <summary>
	/// Gets or sets a value in regard to the friction at stand still.
	/// </summary>
	int FrictionAtStandStill { get; set; }

	/// <summary>
	/// Gets the maximum values.
	/// </summary>
	IDiscretizedMaxValues MaxValues { get; set; }

	/// <summary>
	/// Gets or sets the distance per rotation.
	/// </summary>
	double DistancePerRotation { get; set; }

	/// <summary>
	/// Gets or sets the traversing distance.
	/// </summary>
	double TraversingDistance { get; set; }
}
