/*
 * Converts axes to another axis kind and applies portfolio transform descriptors through a
 * synchronous transform service. Each public conversion method checks that its id list is not null
 * and delegates to TransformTo with the target kind. Only coupled single and multi pass on a
 * reference axis. Each service result is completed per axis with its load model type and the
 * updated articles that belong to that axis. It also gets control-unit articles, which may involve
 * showing an update popup. GetAdditionalAxisIdsFromScope finds the partner axes that share a
 * transform with a given axis.
 */
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.ApplicationServices.SS_TransformAxis;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Transformation.Descriptors;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Collections.Immutable;
namespace Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;

public sealed partial class AxisTransformController : IAxisTransformController
{
	private readonly IReadOnlyProject _project;
	private readonly IServiceBase<TransformAxisInput, TransformAxisResult> _transformService;
	private readonly IAxisTransformSaverFactory _saverFactory;
	private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
	private readonly IAxisTransformDataFactory _dataFactory;
	private readonly UpdateArticleHelper _updateArticleHelper;

	public AxisTransformController(
		IReadOnlyProject project,
		IServiceBase<TransformAxisInput, TransformAxisResult> transformService,
		IAxisTransformDataFactory dataFactory,
		IAxisTransformSaverFactory saverFactory,
		IMechanicalSystemDataFactory mechanicalSystemDataFactory,
		ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
		ISizerPluginPopUpService popUpService
		)
	{
		_project = project;
		_transformService = transformService;
		_saverFactory = saverFactory;
		_mechanicalSystemDataFactory = mechanicalSystemDataFactory;
		_dataFactory = dataFactory;
		// The helper is built here rather than injected, sharing this controller's project with
		// the popup service and control-unit factory.
		_updateArticleHelper = new UpdateArticleHelper(project, popUpService, cuNewUpdateArticleControllerFactory);
	}

	public IAxisTransformSaver TransformAllInScope(string axisId, PortfolioTransform transformDescriptor)
	{
		// Passes an empty article collection, so completed results carry no updated axis articles
		// from this call.
		return TransformAllInScope(axisId, transformDescriptor, []);
	}

	public IReadOnlyList<AxisTransformResult> TransformToSingle(IEnumerable<string> axisIds)
	{
		ArgumentNullException.ThrowIfNull(axisIds);
		return TransformTo(AxisKinds.SingleAxis, axisIds, referenceAxisId: null);
	}

	public IReadOnlyList<AxisTransformResult> TransformToExtraLowVoltageSingle(IEnumerable<string> axisIds)
	{
		ArgumentNullException.ThrowIfNull(axisIds);
		return TransformTo(AxisKinds.ExtraLowVoltageSingleAxis, axisIds, referenceAxisId: null);
	}

	public IReadOnlyList<AxisTransformResult> TransformToCoupledSingle(IEnumerable<string> axisIds, string referenceAxisId)
	{
		ArgumentNullException.ThrowIfNull(axisIds);
		return TransformTo(AxisKinds.CoupledSingleAxis, axisIds, referenceAxisId);
	}

	public IReadOnlyList<AxisTransformResult> TransformToMulti(IEnumerable<string> axisIds, string referenceAxisId)
	{
		ArgumentNullException.ThrowIfNull(axisIds);
		return TransformTo(AxisKinds.MultiAxis, axisIds, referenceAxisId);
	}

	public IReadOnlyList<AxisTransformResult> TransformToCombi(IEnumerable<string> axisIds)
	{
		ArgumentNullException.ThrowIfNull(axisIds);
		return TransformTo(AxisKinds.Combi, axisIds, referenceAxisId: null);
	}

	/// <summary>
	/// Returns the other axes that belong with the given one; the axis itself is never included. A
	/// missing axis throws. For coupled single or multi, the result is every axis of the merged
	/// multi axis except this one, and empty if none is found. Otherwise it is the gantry or
	/// main/sub partner. If an axis were both, the main/sub check runs last and wins. Example:
	/// gantry axis A with partner B yields [B].
	/// </summary>
	private List<string> GetAdditionalAxisIdsFromScope(string axisId)
	{
		var axis = _project.GetAxis(axisId) ?? throw new InvalidOperationException("Could not find axis");
		List<string> additionalAxisIds = new();
		var axisKind = axis.GetAxisKind();
		if (axisKind.IsCoupledSingleOrMulti())
		{
			var mergedAxis = _project.GetMultiAxisByChildGroupReq(axis.ParentId);
			additionalAxisIds.AddRange(mergedAxis?.GetAxisIds().Except([axis.Id]) ?? []);
		}
		else
		{
			IReadOnlyAxis? otherAxis = null;
			if (axisKind.IsGantry)
			{
				otherAxis = axis.GetOtherGantryAxis();
			}

			if (axisKind.IsMainSub)
			{
				otherAxis = axis.GetOtherMainSubAxis();
			}

			if (otherAxis is not null)
			{
				additionalAxisIds.Add(otherAxis.Id);
			}
		}

		return additionalAxisIds;
	}

	private AxisTransformResult[]? GetTransformResults(
		TransformAxisInput input,
		IEnumerable<UpdatedDeviceArticles> updatedAxisArticles)
	{
		// A null service result is returned as null, not as an empty array, so callers can tell
		// the two apart.
		var results = _transformService.RequestSync(input);
		if (results is null)
		{
			return null;
		}

		// ToArray runs CompleteResult for every result right away, including any control-unit
		// popups, instead of deferring it to enumeration.
		return results.Data.Select(result => CompleteResult(result, updatedAxisArticles)).ToArray();
	}

	private AxisTransformResult CompleteResult(
		AxisTransformResult result,
		IEnumerable<UpdatedDeviceArticles> updatedAxisArticles)
	{
		var loadModelType = _mechanicalSystemDataFactory.GetMechanicalSystemModelType(result.AxisId);
		var resultUpdatedAxisArticles = _updateArticleHelper.FilterArticlesBelongingToAxis(updatedAxisArticles, result.AxisId);
		var controlUnitArticles =
			_updateArticleHelper.GetControlUnitRelatedArticles(result.AxisId, result.Portfolio.MotorSolution);
		// Copies the record with three properties replaced; article lists are materialized as
		// immutable arrays.
		return result with
		{
			LoadModelType = loadModelType,
			UpdatedAxisArticles = resultUpdatedAxisArticles.ToArray().ToImmutableArray(),
			UpdatedControlUnitArticles = controlUnitArticles.ToArray().ToImmutableArray()
		};
	}
}
