/*
 * Portal-side view model of the project restorer. Each Refresh builds a fresh presenter from the
 * restorer factory. It exposes whether any auto-saved documents exist and re-raises that property
 * whenever the auto-save service reports a change, until Reset detaches the handler.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectRestorer;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.ProjectRestorer.ViewModels;

public class MasterViewModel : ModuleViewModelBase
{
	public const string ApplikationModuleName = "ProjectRestorer";

	private readonly IAutoSaveService _autoSaveService;

	private readonly IDialogService _dialogService;

	private readonly IPopupService _popupService;

	public IProjectRestorerPresenter ProjectRestorerPresenter { get; private set; }

	/// <summary>
	/// True when there is no auto-save service or it lists no documents. It is computed again on
	/// every read.
	/// </summary>
	public bool RestoreProjectsEmpty
	{
		get
		{
			if (null == _autoSaveService)
			{
				return true;
			}
			return !_autoSaveService.GetAutoSaveDocuments().Any();
		}
	}

	public MasterViewModel(IDialogService dialogService, IPopupService popupService)
		: base("ProjectRestorer")
	{
		_popupService = popupService;
		_dialogService = dialogService;
		// Resolved through the service locator rather than injected, and subscribed at once, so
		// change notifications arrive even before the first Refresh.
		_autoSaveService = ServiceLocator.Current.GetInstance<IAutoSaveService>();
		_autoSaveService.AutoSaveDocumentsChanged += OnAutoSaveDocumentsChanged;
	}

	private void OnAutoSaveDocumentsChanged()
	{
		RaisePropertyChanged("RestoreProjectsEmpty");
	}

	public override void Refresh()
	{
		base.Refresh();
		ProjectRestorerPresenter = new ProjectRestorerFactory(_dialogService, _autoSaveService, _popupService).GetProjectRestorerPresenter();
		if (null != _autoSaveService)
		{
			_autoSaveService.AutoSaveDocumentsChanged += OnAutoSaveDocumentsChanged;
		}
		RaisePropertyChanged("RestoreProjectsEmpty");
	}

	public override void Reset()
	{
		base.Reset();
		if (null != _autoSaveService)
		{
			_autoSaveService.AutoSaveDocumentsChanged -= OnAutoSaveDocumentsChanged;
		}
	}
}
