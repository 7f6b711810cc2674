using Shared.Common.DomainModel.Commons.Axis;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;

/// <summary>
/// Factory for creating <see cref="IAxisTransformSaver"/> instances.
/// </summary>
public interface IAxisTransformSaverFactory
{
	/// <summary>
	/// Creates a new instance of <see cref="IAxisTransformSaver"/>.
	/// </summary>
	/// <param name="axisTransformResults">The transform results to be saved.</param>
	/// <returns>Created instance.</returns>
	IAxisTransformSaver Create(IReadOnlyList<AxisTransformResult> axisTransformResults);
}
