using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Transformation.Descriptors;

using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;

public interface IAxisTransformController
{
	/// <summary>
	/// Transforms all derived axes with the given transform descriptor
	/// </summary>
	IAxisTransformSaver TransformAllInScope(string axisId, PortfolioTransform transformDescriptor);

	/// <summary>
	/// Transforms all the derived axes in scope to the given target axis kind.
	/// </summary>
	IAxisTransformSaver TransformAllInScope(string axisId, AxisKind targetKind);

	/// <summary>
	/// Transforms all derived axes with the given transform descriptor and updated articles
	/// </summary>
	IAxisTransformSaver TransformAllInScope(string                         axisId,
	                                        PortfolioTransform             transformDescriptor,
	                                        IEnumerable<UpdatedDeviceArticles> updatedAxisArticles);
}
