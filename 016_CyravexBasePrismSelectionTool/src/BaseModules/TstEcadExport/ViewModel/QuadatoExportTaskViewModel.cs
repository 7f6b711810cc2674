/*
 * Presents one export task in a list. The constructor copies the task's name, id and state, and
 * formats its start and expiration times with the current culture. Update applies a new state only
 * for the matching task id and clears the expiration text when the task fails. IsForTask lets a
 * list find the view model for an incoming task. SaveExportCommand asks for confirmation in an
 * OK/Cancel popup and, only if it is accepted, downloads the export for this task id.
 */
using Cyravex.Plugin;
using Cyravex.Shared;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel;

public class QuadatoExportTaskViewModel : ViewModelBase {
	private readonly ITextProvider<string> _textProvider;

	private readonly IPopupService _popupService;

	private QuadatoExportState _state;

	private readonly Guid _taskId;

	public string ProjectName { get; }

	public string? ExpirationDate { get; private set; }

	public DateTime StartedDateTime { get; }

	public string Started { get; }

	public QuadatoExportState State {
		get => _state;
		private set {
			// Setting the same state again raises no PropertyChanged, so bound views refresh only
			// on real changes.
			if (_state == value) {
				return;
			}
			_state = value;
			OnPropertyChanged(nameof(State));
		}
	}

	public AsyncCommand SaveExportCommand { get; }

	public QuadatoExportTaskViewModel(
		IQuadatoExportTask      task,
		ICultureProvider      cultureProvider,
		ITextProvider<string> textProvider,
		IPopupService         popupService) {
		_textProvider  = textProvider;
		_popupService  = popupService;
		StartedDateTime = task.StartedDate;
		ProjectName     = task.ProjectName;
		// The "g" format gives the culture's short date followed by its short time, so the shown
		// text depends on the culture at construction.
		Started         = task.StartedDate.ToString("g", cultureProvider.GetCurrentCulture());
		ExpirationDate  = task.ExpirationDate.ToString("g", cultureProvider.GetCurrentCulture());
		State           = task.State;
		_taskId         = task.Id;
		SaveExportCommand = new AsyncCommand(OnDownloadExecute);
	}

	public bool IsForTask(IQuadatoExportTask task) {
		return _taskId.Equals(task.Id);
	}

	public void Update(IQuadatoExportTask task) {
		// Tasks with another id, or updates that carry the state already shown, are ignored.
		if (!_taskId.Equals(task.Id) || State == task.State) {
			return;
		}
		State = task.State;
		if(State == QuadatoExportState.Failed) {
			// A failed task has no download to expire, so its expiration text is blanked.
			ExpirationDate = string.Empty;
		}
	}

	private async Task OnDownloadExecute() {
		PopupResult<object> result = _popupService.ShowMessage(
			_textProvider.GetText("TstEcadExport.ExportTaskNotesPopup.Title"),
			_textProvider.GetText("TstEcadExport.ExportTaskNotesPopup.Message"),
			PopupButtons.OkCancel,
			PopupButton.Ok);
		// Any close state other than Accepted, including Cancel, ends the command without
		// downloading.
		if (result.ResultState != PopupCloseStates.Accepted) {
			return;
		}
		var command = new DownloadQuadatoExportCommand();
		await command.ExecuteAsync(_taskId);
	}
}
