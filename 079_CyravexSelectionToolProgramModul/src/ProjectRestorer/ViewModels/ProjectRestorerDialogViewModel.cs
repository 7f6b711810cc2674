/*
 * Dialog-side view model of the project restorer. It builds its presenter in the constructor. Both
 * the close command and the presenter's RaiseCloseDialog event set CloseSignal to true, which
 * ProjectRestorerModule watches in order to tear the dialog down and restore the background
 * module.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectRestorer;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Program.Modules.ProjectRestorer.ViewModels;

public class ProjectRestorerDialogViewModel : ModuleViewModelBase
{
	public const string ApplikationModuleName = "ProjectRestorer";

	private bool _closeSignal;

	private string _title;

	/// <summary>
	/// Must match the property name that CloseSignal raises, because ProjectRestorerModule compares
	/// against that string.
	/// </summary>
	internal const string CloseSignalChanged = "CloseSignal";

	public bool CloseSignal
	{
		get
		{
			return _closeSignal;
		}
		// Raises a notification on every set, even when the value is unchanged, unlike Title.
		set
		{
			_closeSignal = value;
			RaisePropertyChanged("CloseSignal");
		}
	}

	public DelegateCommand OnButtonCloseCommand { get; set; }

	public IProjectRestorerPresenter ProjectRestorerPresenter { get; set; }

	public string Title
	{
		get
		{
			return _title;
		}
		set
		{
			if (_title == value)
			{
				return;
			}
			_title = value;
			RaisePropertyChanged("Title");
		}
	}

	public ProjectRestorerDialogViewModel(IDialogService dialogService, IAutoSaveService autoSaveService, Cyravex.Windows.Prism.Popup.IPopupService popupService)
		: base("ProjectRestorer")
	{
		ProjectRestorerPresenter = new ProjectRestorerFactory(dialogService, autoSaveService, popupService).GetProjectRestorerPresenter();
		ProjectRestorerPresenter.RaiseCloseDialog += OnButtonCloseCommandExecute;
		OnButtonCloseCommand = new DelegateCommand(OnButtonCloseCommandExecute);
	}

	public override void Dispose()
	{
		base.Dispose();
		Reset();
	}

	private void OnButtonCloseCommandExecute()
	{
		CloseSignal = true;
	}
}
