namespace Shared.Common.DomainModel.Commons.Load;

using System.Collections.Generic;

#pragma warning disable SA1623

/// <summary>
/// Gets or sets the discretized section containing the load points.
/// </summary>
public interface IDiscretizedSections : ICloneable<IDiscretizedSections>
{
	/// <summary>
	/// Gets or sets the average work speed.
	/// </summary>
	/// <remarks>
	/// Gets or sets the average work speed [rpm].
	/// </remarks>
	List<double> AverageWorkSpeed { get; set; }

	/// <summary>
	/// Gets or sets the effective work load.
	/// </summary>
	/// <remarks>
	/// Gets or sets the effective work load [Nm].
	/// </remarks>
	List<double> EffectiveWorkLoad { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the work load is off.
	/// </summary>
	List<bool> IsWorkLoadOff { get; set; }

	/// <summary>
	/// Gets the number of sections.
	/// </summary>
	int Count { get; }
}

#pragma warning restore SA1623
