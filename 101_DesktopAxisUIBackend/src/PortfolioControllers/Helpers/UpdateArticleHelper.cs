/*
 * Collects the updated device articles that belong to a given axis. FilterArticlesBelongingToAxis
 * matches articles by the ids of the axis's own devices. GetControlUnitRelatedArticles handles the
 * axis's control unit. It asks the factory whether an update is needed, gets that unit's
 * controller, shows the update popup modally and returns the articles from the controller's
 * result.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.Axis.DomainModel.Transformation.Descriptors;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Project.Infrastructure.Adapter.Interfaces;
namespace Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;

public sealed class UpdateArticleHelper
{
	private readonly IReadOnlyProject _project;
	private readonly ICuNewUpdateArticleControllerFactory _cuNewUpdateArticleControllerFactory;
	private readonly ISizerPluginPopUpService _popUpService;

	public UpdateArticleHelper(IReadOnlyProject project, ISizerPluginPopUpService popUpService,
		ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory)
	{
		_project = project;
		_popUpService = popUpService;
		_cuNewUpdateArticleControllerFactory = cuNewUpdateArticleControllerFactory;
	}

	/// <summary>
	///     Based on the idea, that the updated device articles might also contain entries for other axis (if the axis was
	///     coupled or something similar)
	///     This method filters the device articles such that only those ones related to YOUR axis id remains
	/// </summary>
	public IReadOnlyList<UpdatedDeviceArticles> FilterArticlesBelongingToAxis(
		IEnumerable<UpdatedDeviceArticles> articles,
		string axisId)
	{
		ArgumentNullException.ThrowIfNull(articles);
		// The axis id must be non-empty, and an id with no matching axis throws
		// InvalidOperationException.
		ArgumentException.ThrowIfNullOrEmpty(axisId);
		IReadOnlyAxis? axis = _project.GetAxis(axisId) ?? throw new InvalidOperationException("Could not find axis");
		// AddId skips devices the axis lacks, so the set holds up to four ids.
		HashSet<string> thisAxisDevices = new();
		AddId(thisAxisDevices, axis.GetMotor());
		AddId(thisAxisDevices, axis.GetFrequencyConverter());
		AddId(thisAxisDevices, axis.GetMotorModule());
		AddId(thisAxisDevices, axis.GetAlienMotor());
		// Example: articles for motor M1, converter F1 and a foreign device X keep only M1 and F1.
		return articles.Where(article => thisAxisDevices.Contains(article.DeviceId)).ToArray();

		void AddId(ICollection<string> ids, IReadOnlyIdentifiable? adapter)
		{
			if (adapter is not null)
			{
				ids.Add(adapter.Id);
			}
		}
	}

	/// <summary>
	/// Returns an empty list when the axis has no assigned control unit, when no update is needed
	/// or when no controller exists. Otherwise it returns the articles from the popup's result, or
	/// an empty list if that result is null.
	/// </summary>
	public IReadOnlyList<UpdatedDeviceArticles> GetControlUnitRelatedArticles(string axisId,
		MotorSolution motorSolution)
	{
		ArgumentException.ThrowIfNullOrEmpty(axisId);
		IReadOnlyAxis axis = _project.GetAxis(axisId) ?? throw new InvalidOperationException("Could not find axis");
		var cuId = axis.GetAssignedControlUnitId();
		if (string.IsNullOrEmpty(cuId))
		{
			return Array.Empty<UpdatedDeviceArticles>();
		}

		// The need for an update is decided for the motor solution's default control mode.
		var isUpdateNeeded = _cuNewUpdateArticleControllerFactory.IsUpdateArticleNeeded(cuId, axis.Id,
			motorSolution.GetDefaultControlMode());
		if (!isUpdateNeeded)
		{
			return Array.Empty<UpdatedDeviceArticles>();
		}

		var controller = _cuNewUpdateArticleControllerFactory.GetUpdateArticleController(axis.GetAssignedControlUnitId()!);
		if (controller is null)
		{
			return Array.Empty<UpdatedDeviceArticles>();
		}

		// The popup runs before the controller's Result is read, so the result reflects what
		// happened in the popup.
		NewUpdateArticlePopUpViewModel.UpdateArticleModal(controller, _popUpService, true, false);

		var result = controller.Result;
		return result?.UpdatedArticles ?? Array.Empty<UpdatedDeviceArticles>();
	}
}
