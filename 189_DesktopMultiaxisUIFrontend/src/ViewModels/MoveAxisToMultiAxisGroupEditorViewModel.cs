/*
 * View model for choosing an existing multi-axis group to move the current axis into. The
 * constructor reads the groups from the controller once and builds a name list whose first entry
 * is a translated "not selected" text, so list index i stands for group i - 1. Changing the
 * selection re-queries OK, which stays disabled until a real group is chosen; Ok then asks the
 * controller to move the axis.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Multiaxis.UI.Backend;
using Desktop.Multiaxis.UI.Backend.Dialogs;
using Desktop.Multiaxis.UI.Interfaces;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Base.Ui.Mvvm;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Multiaxis.UI.Frontend.ViewModels;

[SuppressMessage("ArchitectureRules", "MixedViewModelStatementsRule", Justification = "During refactorings")]
public class MoveAxisToMultiAxisGroupEditorViewModel : BindableBase, IViewModel, IModalDefinition, IModalActions
{
	private readonly MoveAxisToMultiAxisGroupEditorController _controller;
	/// <summary>
	/// Kept as returned by the controller; Ok and OkCanExecute enumerate it again on each call.
	/// </summary>
	private readonly IEnumerable<AxisModel> _multiAxes;
	private readonly string? _currentAxisId;
	private readonly IEnumerable<string> _multiAxesNames;
	private int _selectedMultiAxesGroupIndex;

	public MoveAxisToMultiAxisGroupEditorViewModel(MoveAxisToMultiAxisGroupEditorController controller, string? currentAxisId)
	{
		_controller = controller;
		_currentAxisId = currentAxisId;
		_multiAxes = _controller.GetMultiAxes();
		// With groups A and B the list is [not-selected text, "A", "B"], so index 2 selects B.
		_multiAxesNames = [_controller.GetTranslatedNotSelectedText(), .._multiAxes.Select(x => x.Name)];
	}

	public DelegateCommand? OkCommand { get; set; }

	public DelegateCommand? CancelCommand { get; set; }


	public IEnumerable<string> MultiAxesNames => _multiAxesNames;

	public int SelectedMultiAxesGroupIndex
	{
		get => _selectedMultiAxesGroupIndex;
		set
		{
			SetProperty(ref _selectedMultiAxesGroupIndex, value);
			// OK enablement depends on this index, so the button must re-query OkCanExecute after
			// every change.
			OkCommand?.RaiseCanExecuteChanged();
		}
	}

	public void Initialize() => _controller.Initialize();

	public void Deinitialize() => _controller.Deinitialize();

	public void Ok()
	{
		// Index 0 is the placeholder and OkCanExecute excludes it; index 1 gives ElementAt(0), the
		// first group. The constructor accepts a null axis id, which this call dereferences with
		// the null-forgiving operator.
		AxisModel multiAxis = _multiAxes.ElementAt(SelectedMultiAxesGroupIndex - 1);
		_controller.MoveAxisToMultiAxesGroup(_currentAxisId!, multiAxis.Id);
	}

	public bool OkCanExecute() => _multiAxes.Any() && _selectedMultiAxesGroupIndex > 0;

	public void Cancel()
	{ }

	/// <summary>
	/// The commands are read when this is called, so they must already be assigned;
	/// MultiAxisDialogs assigns them before showing the popup.
	/// </summary>
	public SizerPopupDefinition GetPopupDefinition()
	{
		return new SizerPopupDefinition
		{
			Buttons = SizerPopupFooterButtons.Cancel | SizerPopupFooterButtons.Ok,
			HeaderButtons = SizerPopupHeaderButtons.Close,
			Position = SizerPopUpPosition.Center,
			CancelCommand = CancelCommand,
			OkCommand = OkCommand,
			Content = this
		};
	}
}
