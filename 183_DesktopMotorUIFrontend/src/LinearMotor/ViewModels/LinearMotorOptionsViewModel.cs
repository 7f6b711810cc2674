/*
 * Shows the option configuration of the axis's motor. User selections, resets and availability
 * checks are passed to a linear-motor options controller, and the view is rebuilt whenever that
 * controller reports a new result. Initialize subscribes to the controller's result and state
 * events before initializing it, and Deinitialize undoes both. Each result refreshes the cached
 * configuration, the option list and the configuration message. A repair opens a modal
 * update-article dialog and hands any updated articles to a separate repair controller.
 */
using System;
using System.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels
{
	public class LinearMotorOptionsViewModel : BaseOptionsViewModelBase
	{
		#region member variables

		private readonly IAxis _axis;
		private readonly ISizerGlobalization _globalization;

		#endregion

		#region properties

		public ILinearMotorOptionsController Controller { get; }

		public IRepairConfigController RepairConfigController { get; }

		#endregion

		#region constructor

		/// <summary>
		/// The base receives the axis's motor and the current culture; each is null when its source
		/// is null.
		/// </summary>
		public LinearMotorOptionsViewModel(ILinearMotorOptionsController controller, ISizerPluginPopUpService popupService, IConfigHelpDataFactory configurationHelpFactory, IAxis axis, ISizerGlobalization globalization, IRepairConfigController repairConfigController)
			: base(popupService, axis?.GetMotor(), configurationHelpFactory, globalization?.GetCurrentCulture())
		{
			Controller = controller;
			RepairConfigController = repairConfigController;
			_axis = axis;
			_globalization = globalization;
		}


		#endregion

		#region public methods

		public override void Initialize()
		{
			base.Initialize();
			// The handlers are attached before Controller.Initialize, so a result or state change
			// raised while the controller initializes is already handled here.
			Controller.ResultChanged += OnServiceResultChanged;
			Controller.StateChanged += OnServiceStateChanged;
			Controller.Initialize();
		}

		public override void Deinitialize()
		{
			base.Deinitialize();
			// The controller is shut down while the handlers are still attached, so events it
			// raises during shutdown still reach this view model.
			Controller.Deinitialize();
			Controller.ResultChanged -= OnServiceResultChanged;
			Controller.StateChanged -= OnServiceStateChanged;
		}

		#endregion

		#region Protected Methods

		protected override void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption)
		{
			Controller.RaiseSelectionChanged(affectedOption, changedOption);
		}

		protected override bool IsBaseTypeSelected()
		{
			// If no operational data available, so motor not selectable, then there is no selected motor
			return Controller.IsOperationalDataAvailable();
		}

		protected override bool IsAvailableInDatabase()
		{
			// A missing motor or a missing status gives null, which counts as available, as does
			// Ok; any other validation result makes the configuration count as not in the
			// database.
			var availableInDatabase = _axis.GetMotor()?.GetDimensioningStatusProductAvailableInDataBase();
			return availableInDatabase == null || availableInDatabase == ValidationResult.Ok;
		}

		protected override void ResetOptions()
		{
			Controller.ResetOptions();
		}

		protected override void RepairConfig()
		{
			// Only a non-empty list of updated articles is passed back; a null result or an empty
			// list leaves the configuration as it was.
			var popupResult = NewUpdateArticlePopUpViewModel.UpdateArticleModal(RepairConfigController.CreateUpdateArticleController(), _pluginPopupService, false, true);
			if (popupResult?.UpdatedArticles != null && popupResult.UpdatedArticles.Any())
			{
				RepairConfigController.SetUpdatedArticles(popupResult.UpdatedArticles);
			}
		}

		#endregion

		#region private methods

		private void OnServiceStateChanged(object sender, EventArgs e)
		{
			// Each state change reads the controller's current state and passes it to the popup
			// handling.
			var searchServiceState = Controller.State;
			UpdatePopupService(searchServiceState);
		}


		protected void OnServiceResultChanged(object sender, EventArgs e)
		{
			((Microsoft.Practices.Prism.Commands.DelegateCommand)ResetCommand).RaiseCanExecuteChanged();

			// The reset command's CanExecute is re-evaluated first on every result. A null
			// configuration from the controller keeps the previously held one, and the method
			// returns only if none was ever received.
			if (Controller.Config != null)
			{
				Config = Controller.Config;
			}

			if (Config == null)
			{
				return;
			}

			OnConfigurationHasChanged(Config);
			FillOptionCollection(Config);
			UpdateConfigMessage();
			// The empty flag is true only when a motor is selectable, the configuration has no
			// option list and no configuration message is shown.
			IsCollectionEmpty = IsBaseTypeSelected() && Config?.OptionCollectionList == null && !HasConfigMessage;
		}
		#endregion

		#region Overrides

		protected override string GetNotAvailableMessage()
		{
			return _globalization.GetTranslatedText("ID_Motor_ConfigurationNotAvailable", true);
		}

		protected override string GetNoItemSelectedMessage()
		{
			return _globalization.GetTranslatedText("ID_NoMotorSelected", true);
		}

		#endregion
	}
}
