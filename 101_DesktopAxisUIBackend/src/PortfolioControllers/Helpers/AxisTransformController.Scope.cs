// Missing rest of AxisTransformController: the transforms in scope of an axis and the axis-kind transforms that
// IAxisTransformController and ICommonAxisTransformController (190 registers it for both) ask for.
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.ApplicationServices.SS_TransformAxis;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Transformation.Descriptors;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;

public sealed partial class AxisTransformController : ICommonAxisTransformController
{
	/// <summary>
	/// Transforms the axis and the axes in its scope (multi-axis members, gantry or main/sub partner)
	/// with the descriptor; the saver stores the results.
	/// </summary>
	public IAxisTransformSaver TransformAllInScope(string axisId,
	                                               PortfolioTransform transformDescriptor,
	                                               IEnumerable<UpdatedDeviceArticles> updatedAxisArticles)
	{
		return _saverFactory.Create(Transform(axisId, GetAdditionalAxisIdsFromScope(axisId), transformDescriptor, updatedAxisArticles));
	}

	/// <summary>
	/// Transforms the axis and the axes in its scope into the target kind.
	/// </summary>
	public IAxisTransformSaver TransformAllInScope(string axisId, AxisKind targetKind)
	{
		var descriptor = new AxisKindTransform(targetKind, null);
		return _saverFactory.Create(Transform(axisId, GetAdditionalAxisIdsFromScope(axisId), descriptor, []));
	}

	/// <summary>
	/// Transforms the given axes into the target kind; the reference axis, if any, gives the portfolio they take.
	/// </summary>
	private IReadOnlyList<AxisTransformResult> TransformTo(AxisKind targetKind, IEnumerable<string> axisIds, string referenceAxisId)
	{
		var ids = axisIds.ToList();
		if (ids.Count == 0)
		{
			return [];
		}

		var referenceAxis = referenceAxisId is null ? null : _dataFactory.Create(referenceAxisId);
		return Transform(ids[0], ids.Skip(1), new AxisKindTransform(targetKind, referenceAxis), []);
	}

	private IReadOnlyList<AxisTransformResult> Transform(string axisId,
	                                                     IEnumerable<string> additionalAxisIds,
	                                                     TransformDescriptor descriptor,
	                                                     IEnumerable<UpdatedDeviceArticles> updatedAxisArticles)
	{
		var input = new TransformAxisInput
		{
			SourceAxis = _dataFactory.Create(axisId),
			AdditionalAxes = additionalAxisIds.Select(_dataFactory.Create).ToArray(),
			TransformDescriptor = descriptor,
		};
		return GetTransformResults(input, updatedAxisArticles) ?? [];
	}
}
