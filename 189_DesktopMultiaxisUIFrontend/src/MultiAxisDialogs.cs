/*
 * Shows modal popups that convert an axis between single, coupled-single, multi-axis and
 * extra-low-voltage single configurations, and reports whether the user confirmed. Each of the six
 * conversion methods passes a mode to ShowMultiAxisPopup, which builds and initializes a
 * MultiAxisPopupViewModel, attaches OK and Cancel commands, shows it modally and then
 * deinitializes it. The PMB case instead uses MoveAxisToMultiAxisGroupEditorViewModel, which is
 * never initialized or deinitialized here. All dialogs share _dialogResult: it is reset just
 * before ShowModal, the commands write it while the popup is open, and the value is read once
 * ShowModal returns.
 */
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Multiaxis.UI.Backend;
using Desktop.Multiaxis.UI.Frontend.ViewModels;
using Desktop.Multiaxis.UI.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using DelegateCommand = Cyravex.Base.Ui.Mvvm.DelegateCommand;

namespace Desktop.Multiaxis.UI.Frontend;

public sealed class MultiAxisDialogs(ISizerPluginPopUpService popUpService, ISizerGlobalization globalization, IProject project, Axis.Infrastructure.Adapter.Interfaces.ICommonAxisTransformController axisTransformController)
	: IMultiAxisDialogs
{
	private readonly ISizerPluginPopUpService _popUpService = popUpService;
	private readonly ISizerGlobalization _globalization = globalization;
	private readonly Axis.Infrastructure.Adapter.Interfaces.ICommonAxisTransformController _axisTransformController = axisTransformController;
	private readonly IProject _project = project;

	/// <summary>
	/// The OK and Cancel commands write this, and each dialog sets it to false before showing, so a
	/// dialog closed by any other route returns false.
	/// </summary>
	private bool _dialogResult;

	/// <summary>
	/// Each public conversion dialog maps one-to-one onto a MultiAxisPopupMode, so adding a
	/// conversion means adding a mode that the view model's constructor and Ok both handle.
	/// </summary>
	public bool SingleAxisToCoupledSingleAxisDialog(string currentAxisId)
	{
		return ShowMultiAxisPopup(currentAxisId, MultiAxisPopupMode.SingleToCoupled);
	}

	public bool CoupledSingleAxisToSingleAxisDialog(string currentAxisId)
	{
		return ShowMultiAxisPopup(currentAxisId, MultiAxisPopupMode.CoupledToSingle);
	}

	public bool CoupledSingleAxisToExtraLowVoltageSingleAxisDialog(string currentAxisId)
	{
		return ShowMultiAxisPopup(currentAxisId, MultiAxisPopupMode.CoupledToExtraLowVoltageSingle);
	}

	public bool SingleAxisToMultiAxisDialog(string currentAxisId)
	{
		return ShowMultiAxisPopup(currentAxisId, MultiAxisPopupMode.SingleToMulti);
	}

	public bool MultiAxisToSingleAxisDialog(string currentAxisId)
	{
		return ShowMultiAxisPopup(currentAxisId, MultiAxisPopupMode.MultiToSingle);
	}

	public bool MultiAxisToExtraLowVoltageSingleAxisDialog(string currentAxisId)
	{
		return ShowMultiAxisPopup(currentAxisId, MultiAxisPopupMode.MultiToExtraLowVoltageSingle);
	}

	/// <summary>
	/// Returns true only if OK ran, and OK is enabled only when the user picked a real group rather
	/// than the leading not-selected entry.
	/// </summary>
	public bool PmbToMultiAxisDialog(string currentAxisId)
	{
		MoveAxisToMultiAxisGroupEditorViewModel viewModel = new(
			new MoveAxisToMultiAxisGroupEditorController(_project, _globalization), currentAxisId);
		viewModel.OkCommand = CreateOkCommand(viewModel);
		viewModel.CancelCommand = CreateCancelCommand(viewModel);
		// The reset comes after the commands are attached and before the popup opens, so a result
		// left over from an earlier dialog cannot leak into this one.
		_dialogResult = false;

		_popUpService.ShowModal(viewModel.GetPopupDefinition());

		return _dialogResult;
	}

	/// <summary>
	/// Shows a warning with an empty title and only an OK footer button; the user's choice is not
	/// reported back.
	/// </summary>
	public void ShowWarningMessage()
	{
		_popUpService.ShowMessageBox(GetMessageBoxDefinition());
	}

	/// <summary>
	/// The view model's Ok runs before the result is set, so if Ok throws, _dialogResult stays
	/// false. Whether the button is enabled comes from the view model's OkCanExecute.
	/// </summary>
	private DelegateCommand CreateOkCommand(IModalActions viewModel)
	{
		return new DelegateCommand(
			() =>
			{
				viewModel.Ok();
				_dialogResult = true;
			},
			viewModel.OkCanExecute);
	}

	private DelegateCommand CreateCancelCommand(IModalActions viewModel)
	{
		// Built without a can-execute delegate, so Cancel is always enabled.
		return new DelegateCommand(() => { viewModel.Cancel(); _dialogResult = false; });
	}

	private MultiAxisPopupViewModel CreateMultiAxisPopupViewModel(string currentAxisId, MultiAxisPopupMode mode)
	{
		MultiAxisPopupViewModel viewModel = new(_project, _globalization, currentAxisId, mode, _axisTransformController);
		// Initialize runs before the commands are attached; for this view model it starts the
		// controller and subscribes to AxesItems.ListChanged.
		viewModel.Initialize();
		viewModel.OkCommand = CreateOkCommand(viewModel);
		viewModel.CancelCommand = CreateCancelCommand(viewModel);

		return viewModel;
	}

	private bool ShowMultiAxisPopup(string currentAxisId, MultiAxisPopupMode mode)
	{
		MultiAxisPopupViewModel viewModel = CreateMultiAxisPopupViewModel(currentAxisId, mode);
		_dialogResult = false;

		_popUpService.ShowModal(viewModel.GetPopupDefinition());

		// Runs after the popup closes whether the user chose OK or Cancel, and undoes the
		// subscription that Initialize made.
		viewModel.Deinitialize();

		return _dialogResult;
	}

	private SizerMessageBoxDefinition GetMessageBoxDefinition()
	{
		return new SizerMessageBoxDefinition
		{
			Icon = SizerMessageBoxIcons.Warning,
			FooterButtons = SizerMessageBoxFooterButtons.Ok,
			Title = string.Empty,
			Message = "Sizer_ID_MultiAxisPopup_WarningMessage"
		};
	}
}
