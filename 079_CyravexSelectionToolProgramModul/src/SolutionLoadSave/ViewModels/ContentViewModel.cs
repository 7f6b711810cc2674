/*
 * Drives the load/save dialog content: it fills three project lists (recent, local, cloud), keeps
 * the selected item, the project name and the search text in step, and exposes the commands that
 * open, save, unlock, remove and reload projects. Each list is filled on a background task, and
 * its continuation runs on the UI scheduler captured in InitContent, so collections and loading
 * flags only change on the UI thread. Switching SelectedProjectType starts the matching load, and
 * every load ends in PreSelectProject, which selects the active solution if it is in the list.
 * Most setters call RefreshCommands, which re-queries every command's can-execute state and
 * recomputes ProjectCanBeShared. Opening a project subscribes a one-shot handler to the business
 * state machine, so the first project in the solution is selected once loading is done.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Models;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.LoadSave;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Cyravex.Transaction;
using Cyravex.Graph;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Collections.Generic;
using Cyravex.Text;
using Cyravex.SelectionTool.Program.Modules.Common;
using Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ValueObjects;
using Cyravex.IO;
using Cyravex.Collections;
using FileInfo = Cyravex.IO.FileInfo;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ViewModels;

public class ContentViewModel : ViewModelBase
{
	/// <summary>
	/// Text-provider key whose text becomes the filter string of the open-file dialog in
	/// OnBrowseLocalCommandExecute.
	/// </summary>
	internal const string LocalTiaFileFormat = "AppComponent.TiaFile";

	/// <summary>
	/// Text-provider keys for the warning popups shown by OnRemoveItemCommandExecute through
	/// ShowErrorBoxOnOpenProjekt.
	/// </summary>
	private const string RemoveCloudFailedHeader = "LoadSave.Cloud.RemoveFailed.Header";

	private const string RemoveCloudFailedText = "LoadSave.Cloud.RemoveFailed.Text";

	private const string OpenProjectNotFoundTitle = "LoadSave.Cloud.OpenError.NotFound.Title";

	private const string OpenProjectNotFoundText = "LoadSave.Cloud.OpenError.NotFound.Text";

	private const string OpenProjectLockedTitle = "LoadSave.Cloud.OpenError.Locked.Title";

	private const string OpenProjectLockedText = "LoadSave.Cloud.OpenError.Locked.Text";

	private readonly IAppComponent _appComponent;

	private readonly IAppSettings _appSettings;

	private readonly IChangeTrackingService _changeTrackingService;

	private ObservableCollection<ItemViewModel> _cloudProjects;

	private readonly ICommercialService _commercialService;

	private readonly IDialogService _dialogService;

	private readonly IEditionsService _editionsService;

	private bool _hasCloudConnectionException;

	private readonly IInfoWaitingPopUpService _infoWaitingPopup;

	private bool _isCloudLogout;

	/// <summary>
	/// True only when the constructor was given an explicit file type. The next PreSelectProject
	/// call that finds an active file path clears this flag and skips the automatic selection once.
	/// </summary>
	private bool _isProjectTypeFromOutside;

	/// <summary>
	/// Loading flags, one per list. While a flag is set, the matching reload is disabled and
	/// skipped.
	/// </summary>
	private bool _loadingCloudProjects;

	private bool _loadingRecentLocalProjects;

	private bool _loadingRecentProjects;

	private ObservableCollection<ItemViewModel> _localProjects;

	private readonly IMessenger _messenger;

	private string _newFolderName;

	private readonly IPopupService _popupService;

	private bool _projectCanBeShared;

	private string _projectName;

	private ObservableCollection<ItemViewModel> _recentProjects;

	private string _rename;

	private string _searchText;

	private ItemViewModel _selectedFileItem;

	private FileTypes _selectedProjectType;

	private readonly IServerFileService _serverFileService;

	/// <summary>
	/// Created lazily by the ShareProjectPresenter getter. Only Dispose sets it back to null.
	/// </summary>
	private IShareProjectPresenter _shareProjectPresenter;

	private readonly ISolutionGraph _solutionGraph;

	private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

	/// <summary>
	/// UI synchronization-context scheduler that all load continuations run on. It must be captured
	/// before the first load starts.
	/// </summary>
	private TaskScheduler _taskScheduler;

	private readonly ITextProvider<string> _textProvider;

	public ContentViewModel(LoadSaveActions loadSaveAction, IDialogService dialogService, IPopupService popupService, FileTypes? fileType = null)
	{
		LoadSaveAction = loadSaveAction;
		_dialogService = dialogService;
		_solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
		_appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
		_serverFileService = ServiceLocator.Current.GetInstance<IServerFileService>();
		_commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
		// Removing the handler before adding it keeps a single subscription, so a change in mall
		// connection triggers only one cloud reload.
		_commercialService.MallConnectionChanged -= DetermineCloudProjectsAsync;
		_commercialService.MallConnectionChanged += DetermineCloudProjectsAsync;
		_textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
		_messenger = ServiceLocator.Current.GetInstance<IMessenger>();
		_stateMachineClientBusiness = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
		_appComponent = ServiceLocator.Current.GetInstance<IAppComponent>();
		_editionsService = ServiceLocator.Current.GetInstance<IEditionsService>();
		_infoWaitingPopup = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
		_changeTrackingService = ServiceLocator.Current.GetInstance<IChangeTrackingService>();
		ServiceLocator.Current.GetInstance<IStatisticsService>();
		_popupService = popupService;
		// An explicit type marks the choice as coming from the caller, so PreSelectProject does
		// not override it the first time.
		if (fileType.HasValue)
		{
			_isProjectTypeFromOutside = true;
		}
		InitContent(fileType);
	}

	public DelegateCommand BrowseLocalCommand { get; set; }

	/// <summary>
	/// Created on first access, so the collection is never null for bindings or for Dispose.
	/// </summary>
	public ObservableCollection<ItemViewModel> CloudProjects => _cloudProjects ?? (_cloudProjects = new ObservableCollection<ItemViewModel>());

	public DelegateCommand DoubleClickProjectCommand { get; set; }

	public bool HasCloudConnectionExcpetion
	{
		get
		{
			return _hasCloudConnectionException;
		}
		set
		{
			_hasCloudConnectionException = value;
			OnPropertyChanged("HasCloudConnectionExcpetion");
		}
	}

	public bool IsCloudLogout
	{
		get
		{
			return _isCloudLogout;
		}
		set
		{
			_isCloudLogout = value;
			OnPropertyChanged("IsCloudLogout");
		}
	}

	public bool LoadingCloudProjects
	{
		get
		{
			return _loadingCloudProjects;
		}
		set
		{
			_loadingCloudProjects = value;
			OnPropertyChanged("LoadingCloudProjects");
			RefreshCommands();
		}
	}

	public bool LoadingRecentLocalProjects
	{
		get
		{
			return _loadingRecentLocalProjects;
		}
		set
		{
			_loadingRecentLocalProjects = value;
			OnPropertyChanged("LoadingRecentLocalProjects");
			RefreshCommands();
		}
	}

	public bool LoadingRecentProjects
	{
		get
		{
			return _loadingRecentProjects;
		}
		set
		{
			_loadingRecentProjects = value;
			OnPropertyChanged("LoadingRecentProjects");
			RefreshCommands();
		}
	}

	public LoadSaveActions LoadSaveAction { get; }

	public ObservableCollection<ItemViewModel> LocalProjects => _localProjects ?? (_localProjects = new ObservableCollection<ItemViewModel>());

	public IMallLoginPresenter LoginPresenter { get; private set; }

	public DelegateCommand NewCloudFolderCommand { get; set; }

	public string NewFolderName
	{
		get
		{
			return _newFolderName;
		}
		set
		{
			_newFolderName = value;
			OnPropertyChanged("NewFolderName");
			RefreshCommands();
		}
	}

	public DelegateCommand NewProjectCommand { get; private set; }

	/// <summary>
	/// Detaches the cloud reload handler while the connection check runs, so a
	/// MallConnectionChanged raised during the check does not start DetermineCloudProjectsAsync.
	/// This matters because DetermineCloudProjectsAsync itself raises a change notice for this
	/// property, and a binding may read it again.
	/// </summary>
	public bool NoInternet
	{
		get
		{
			_commercialService.MallConnectionChanged -= DetermineCloudProjectsAsync;
			bool noInternet = !_commercialService.CheckInternetConnection();
			_commercialService.MallConnectionChanged += DetermineCloudProjectsAsync;
			return noInternet;
		}
	}

	public DelegateCommand<ItemViewModel> OpenProjectCommand { get; set; }

	public bool ProjectCanBeShared
	{
		get
		{
			return _projectCanBeShared;
		}
		set
		{
			_projectCanBeShared = value;
			OnPropertyChanged("ProjectCanBeShared");
		}
	}

	public string ProjectName
	{
		get
		{
			return _projectName;
		}
		set
		{
			_projectName = value;
			// Typing a name that differs from the selected project's name drops the selection, so
			// a later save targets the typed name and not the old item. Folders are never dropped
			// this way.
			if (SelectedFileItem != null && SelectedFileItem.IsProject && SelectedFileItem.Name != _projectName)
			{
				SelectedFileItem = null;
			}
			OnPropertyChanged("ProjectName");
		}
	}

	public IEnumerable<FileTypes> ProjectTypes
	{
		get
		{
			// Editions without cloud projects get only Recent and Local. The catalog-mode check
			// below gives the same result for that one mode value. InitContent selects the first
			// entry, which is always Recent here.
			if (_editionsService.IsEghEdition)
			{
				return new List<FileTypes>
				{
					FileTypes.Recent,
					FileTypes.Local
				};
			}
			if (_commercialService.GetCatalogMode() == "CA01")
			{
				return new List<FileTypes>
				{
					FileTypes.Recent,
					FileTypes.Local
				};
			}
			return new List<FileTypes>
			{
				FileTypes.Recent,
				FileTypes.Cloud,
				FileTypes.Local
			};
		}
	}

	public ObservableCollection<ItemViewModel> RecentProjects => _recentProjects ?? (_recentProjects = new ObservableCollection<ItemViewModel>());

	public DelegateCommand ReloadProjectCommand { get; set; }

	public DelegateCommand RemoveItemCommand { get; set; }

	public string Rename
	{
		get
		{
			return _rename;
		}
		set
		{
			_rename = value;
			OnPropertyChanged("Rename");
			RefreshCommands();
		}
	}

	public DelegateCommand RenameCommand { get; set; }

	public DelegateCommand SaveAsProjectCommand { get; private set; }

	public DelegateCommand SaveProjectCommand { get; private set; }

	public DelegateCommand SearchBackCommand { get; set; }

	public DelegateCommand SearchNextCommand { get; set; }

	public string SearchText
	{
		get
		{
			return _searchText;
		}
		set
		{
			// Keeps the selection when it still matches the new text, moves it to the first match
			// otherwise, and clears it when nothing matches. For example, with matches [A, B] and
			// A selected, A stays. With only [B] matching, B is selected.
			_searchText = value;
			OnPropertyChanged("SearchText");
			RefreshCommands();
			List<ItemViewModel> source = SearchItems(_searchText).ToList();
			if (!source.Any())
			{
				SelectedFileItem = null;
				return;
			}
			if (-1 == source.IndexOf(SelectedFileItem))
			{
				SelectedFileItem = source.FirstOrDefault();
			}
		}
	}

	public ItemViewModel SelectedFileItem
	{
		get
		{
			return _selectedFileItem;
		}
		set
		{
			// A non-null item is registered as the optional solution to share. Selecting a project
			// copies its name into ProjectName. Since the names are then equal, the ProjectName
			// setter does not clear the selection again.
			_selectedFileItem = value;
			OnPropertyChanged("SelectedFileItem");
			if (_selectedFileItem != null)
			{
				ShareProjectPresenter.SetOptionalSolutionToShare(_selectedFileItem.ProjectId);
				ProjectName = (_selectedFileItem.IsProject ? _selectedFileItem.Name : ProjectName);
			}
			RefreshCommands();
		}
	}

	public FileTypes SelectedProjectType
	{
		get
		{
			return _selectedProjectType;
		}
		set
		{
			// Setting the same type does nothing, so no reload starts. PreSelectProject depends on
			// this when it sets the type the view already shows.
			if (_selectedProjectType == value)
			{
				return;
			}
			_selectedProjectType = value;
			SelectedFileItem = null;
			switch (_selectedProjectType)
			{
			case FileTypes.Cloud:
				DetermineCloudProjectsAsync();
				break;
			case FileTypes.Local:
				DetermineRecentProjectsAsync();
				// Local mode hides cloud state, so the logout, error and loading flags are reset
				// here.
				ResetCloudInfos();
				break;
			case FileTypes.Recent:
				DetermineRecentProjectsByAppSettingsAsync();
				break;
			// Any other value, including Unknown, throws before the field's change is announced.
			default:
				throw new ArgumentOutOfRangeException();
			}
			ProjectName = null;
			OnPropertyChanged("SelectedProjectType");
		}
	}

	public IShareProjectPresenter ShareProjectPresenter
	{
		get
		{
			if (_shareProjectPresenter != null)
			{
				return _shareProjectPresenter;
			}
			ShareProjectMetaInfos shareProjectMetaInfos = new ShareProjectMetaInfos(ShareProjectConstants.VisualizationMode.MenuItem);
			_shareProjectPresenter = ShareProjectFactory.GetShareProjectPresenter(shareProjectMetaInfos, _popupService);
			_shareProjectPresenter.ShareStatusChanged += OnShareStatusChanged;
			return _shareProjectPresenter;
		}
	}

	public bool ShowInPortalView { get; internal set; }

	public DelegateCommand<ItemViewModel> UnlockFileCommand { get; set; }

	private void DetermineCloudProjectsAsync()
	{
		// Clears the list, the selection and the name before checking the mall sign-in. When not
		// signed in, only the logout flag is set and no server call is made.
		CloudProjects.Clear();
		SelectedFileItem = null;
		ProjectName = null;
		IsCloudLogout = false;
		OnPropertyChanged("NoInternet");
		OnPropertyChanged("IsCloudLogout");
		if (!_commercialService.IsSignedInToMall())
		{
			IsCloudLogout = true;
			OnPropertyChanged("LoginPresenter");
			OnPropertyChanged("IsCloudLogout");
			return;
		}
		LoadingCloudProjects = true;
		// Fetches server files on a worker thread and turns each one into a cloud ProjectFile
		// wrapped in an ItemViewModel. The continuation runs on the UI scheduler.
		Task.Factory.StartNew(() => _serverFileService.GetFiles().Select(serverFile => new ProjectFile(serverFile.Name, FilePlatforms.Cloud)
			{
				Id = serverFile.Id,
				LastChanged = serverFile.LastWriteTime,
				Status = serverFile.Status,
				SolutionStatus = serverFile.SolutionStatus,
				IsProjectOwner = serverFile.IsProjectOwner
			}).Select(file => new ItemViewModel(file)).ToList()).ContinueWith(delegate(Task<List<ItemViewModel>> taskResult)
		{
			if (taskResult != null)
			{
				HasCloudConnectionExcpetion = false;
				LoadingCloudProjects = false;
				// A faulted task is reported through the connection-error flag. Result is read
				// only when there is no exception, because reading it from a faulted task would
				// throw.
				if (taskResult.Exception != null)
				{
					HasCloudConnectionExcpetion = true;
				}
				else
				{
					CloudProjects.AddRange(taskResult.Result);
					OnPropertyChanged("CloudProjects");
					PreSelectProject(FileTypes.Cloud);
				}
			}
		}, _taskScheduler);
	}

	private void DetermineRecentProjectsAsync()
	{
		LocalProjects.Clear();
		SelectedFileItem = null;
		ProjectName = null;
		IsCloudLogout = _commercialService?.IsSignedInToMall() == null;
		LoadingRecentLocalProjects = true;
		// Snapshots the recent list from the settings and keeps only local entries. Refresh
		// re-reads each file's data on the worker thread, off the UI thread.
		Task.Factory.StartNew(() => (from project in _appSettings.RecentProjects.ToList()
			where project.Platform == FilePlatforms.Local
			select project).Select(delegate(FileInfo info)
			{
				info.Refresh();
				return new ProjectFile(info);
			}).Select(file => new ItemViewModel(file)).ToList()).ContinueWith(delegate(Task<List<ItemViewModel>> taskResult)
		{
			if (taskResult != null)
			{
				if (taskResult.Exception == null)
				{
					LocalProjects.AddRange(taskResult.Result);
					OnPropertyChanged("LocalProjects");
					PreSelectProject(FileTypes.Local);
				}
				// Cleared whether or not the load faulted, so reload is enabled again after an
				// error.
				LoadingRecentLocalProjects = false;
			}
		}, _taskScheduler);
	}

	private void DetermineRecentProjectsByAppSettingsAsync()
	{
		RecentProjects.Clear();
		SelectedFileItem = null;
		ProjectName = null;
		LoadingRecentProjects = true;
		IsCloudLogout = _commercialService?.IsSignedInToMall() == null;
		Task.Factory.StartNew(delegate
		{
			IEnumerable<ServerFile> serverFiles;
			// A failing server call is turned into an empty list, so local and cloud recent
			// entries still appear. Cloud entries then keep the status stored in the settings.
			try
			{
				serverFiles = _serverFileService.GetFiles().ToList();
			}
			catch (Exception)
			{
				serverFiles = new List<ServerFile>();
			}
			return _appSettings.RecentProjects.ToList().Select(delegate(FileInfo info)
			{
				ProjectFile projectFile = new ProjectFile(info);
				if (FilePlatforms.Cloud != info.Platform)
				{
					return projectFile;
				}
				// Cloud entries are matched to server files by Id. For example, a recent entry
				// with Id 7 whose server file has status Locked gets SolutionStatus.Locked, and
				// any other found status gives SolutionStatus.Activ.
				ServerFile serverFile = serverFiles.FirstOrDefault((ServerFile file) => file.Id == info.Id);
				if (serverFile != null)
				{
					projectFile.SolutionStatus = (serverFile.Status == FileStatus.Locked) ? SolutionStatus.Locked : SolutionStatus.Activ;
				}
				return projectFile;
			}).Select(file => new ItemViewModel(file)).ToList();
		}).ContinueWith(delegate(Task<List<ItemViewModel>> taskResult)
		{
			if (taskResult != null)
			{
				// Clears again on the UI thread, so the list holds only this load's result.
				RecentProjects.Clear();
				if (taskResult.Status != TaskStatus.Faulted)
				{
					RecentProjects.AddRange(taskResult.Result);
					OnPropertyChanged("RecentProjects");
					PreSelectProject(FileTypes.Recent);
					LoadingRecentProjects = false;
				}
				else
				{
					LoadingRecentProjects = false;
				}
			}
		}, _taskScheduler);
	}

	public override void Dispose()
	{
		base.Dispose();
		// Drops event subscribers and the connection handler so this view model no longer reacts
		// once the dialog is gone.
		ProjectOpening = null;
		LoginPresenter?.Dispose();
		if (_commercialService != null)
		{
			_commercialService.MallConnectionChanged -= DetermineCloudProjectsAsync;
		}
		_selectedFileItem = null;
		_projectName = null;
		_taskScheduler = null;
		if (_shareProjectPresenter != null)
		{
			_shareProjectPresenter.ShareStatusChanged -= OnShareStatusChanged;
			_shareProjectPresenter.ShareLinkApplied -= OnShareLinkApplied;
		}
		_shareProjectPresenter?.Dispose();
		_shareProjectPresenter = null;
		UnregisterCommands();
		// Local and cloud items are disposed here. Commands are set to null by UnregisterCommands.
		LocalProjects.ForEach(delegate(ItemViewModel item)
		{
			item.Dispose();
		});
		CloudProjects.ForEach(delegate(ItemViewModel item)
		{
			item.Dispose();
		});
	}

	/// <summary>
	/// Flattens a cloud item tree depth-first, with each parent before its children. For example, A
	/// with children B (whose child is C) and D gives [A, B, C, D]. Outside Cloud mode, or for a
	/// null parent, it returns an empty list.
	/// </summary>
	private IEnumerable<ItemViewModel> GetAllCloudItems(ItemViewModel parent)
	{
		if (SelectedProjectType != FileTypes.Cloud)
		{
			return new List<ItemViewModel>();
		}
		if (parent == null)
		{
			return new List<ItemViewModel>();
		}
		List<ItemViewModel> list = new List<ItemViewModel>();
		foreach (ItemViewModel subItem in parent.SubItems)
		{
			list.AddRange(GetAllCloudItems(subItem));
		}
		list.Insert(0, parent);
		return list;
	}

	/// <summary>
	/// Sharing needs a non-empty name and a selected item that is neither locked nor owned by
	/// someone else.
	/// </summary>
	private bool GetProjectCanBeShared()
	{
		if (string.IsNullOrEmpty(ProjectName))
		{
			return false;
		}
		if (SelectedFileItem == null)
		{
			return false;
		}
		if (SelectedFileItem.IsLocked)
		{
			return false;
		}
		if (!SelectedFileItem.IsProjectOwner)
		{
			return false;
		}
		return true;
	}

	private void InitContent(FileTypes? fileType)
	{
		// Starts the name field from the current solution's name.
		Solution solution = _solutionGraph.GetSolution();
		if (null != solution)
		{
			_projectName = solution.Name;
			if (SelectedProjectType == FileTypes.Local)
			{
				_projectName += ".tia";
			}
		}
		LoginPresenter = MallLoginFactory.GetMallLoginPresenter(_popupService);
		// The scheduler and the commands must exist before the type setter below starts the first
		// load and calls RefreshCommands.
		_taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
		RegisterCommands();
		// With no explicit type, the first allowed type is used, which starts its load.
		SelectedProjectType = ((!fileType.HasValue) ? ProjectTypes.FirstOrDefault() : fileType.Value);
	}

	private void OnBrowseLocalCommandExecute()
	{
		string filter = _textProvider.GetText(LocalTiaFileFormat);
		// The dialog service returns an object. Only an OpenFileDialog is shown, and any other
		// result does nothing.
		if (_dialogService.CreateOpenFileDialog("tia", filter) is OpenFileDialog openFileDialog)
		{
			openFileDialog.Multiselect = false;
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			FileInfo fileInfo = new FileInfo
			{
				Platform = FilePlatforms.Local
			};
			fileInfo.Refresh(openFileDialog.FileName);
			ProjectFile projectFile = new ProjectFile(fileInfo);
			// The chosen file is routed through OpenProjectCommand, so it goes through the same
			// validation and opening path as a listed project.
			OpenProjectCommand?.Execute(new ItemViewModel(projectFile));
		}
	}

	private void OnBusinessWaitingStateByFileOpen(BusinessWaitingForInputState state)
	{
		// One-shot handler: it unsubscribes first, so later waiting states do not select projects
		// again.
		_stateMachineClientBusiness.Unsubscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByFileOpen);
		Project defaultProject = _solutionGraph.GetDefaultProject();
		if (null != defaultProject)
		{
			_stateMachineClientBusiness.SelectProject(defaultProject);
		}
		else
		{
			// With no default project, a new one is created and OnProjectCreatedMessage selects it
			// once the creation message arrives.
			_messenger.Subscribe<ProjectCreatedMessage>(OnProjectCreatedMessage);
			new CreateProjectCommand().Execute(_solutionGraph.GetSolution());
		}
		// A solution opened from the cloud, marked by the ".tiacloud" extension of the active
		// path, is locked on the server.
		if (Path.GetExtension(_appComponent.FileProperties.ActivTiaFilePath) == ".tiacloud")
		{
			Solution solution = _solutionGraph.GetSolution();
			_serverFileService.LockProjects(new ServerFile
			{
				Id = solution.Id
			});
		}
	}

	private bool OnDoubleClickProjectCommandCanExecute()
	{
		// Double-click is enabled only when the selection can be opened in Open mode, is always
		// enabled in SaveAs mode, and is disabled for Save and Close.
		return LoadSaveAction switch
		{
			LoadSaveActions.Open => OnOpenProjectCommandCanExecute(SelectedFileItem), 
			LoadSaveActions.Save => false, 
			LoadSaveActions.SaveAs => true, 
			LoadSaveActions.Close => false, 
			_ => throw new ArgumentOutOfRangeException($"Invalied value of project action (VALUE: {LoadSaveAction})"), 
		};
	}

	private void OnDoubleClickProjectCommandExecute()
	{
		this.ProjectDoubleClicked?.Invoke(this, EventArgs.Empty);
	}

	private bool OnNewCloudFolderCommandCanExecute()
	{
		return !string.IsNullOrEmpty(NewFolderName);
	}

	private void OnNewCloudFolderCommandExecute()
	{
		if (!string.IsNullOrEmpty(NewFolderName) && SelectedProjectType == FileTypes.Cloud)
		{
			NewFolderName = null;
		}
	}

	private bool OnNewProjectCommandCanExecute()
	{
		return new FileNewCommand().CanExecute(null);
	}

	private void OnNewProjectCommandExecute()
	{
		new FileNewCommand().Execute(null);
		RefreshCommands();
	}

	/// <summary>
	/// A passed item is checked first. A null item falls back to the current selection, the same
	/// way Execute does.
	/// </summary>
	private bool OnOpenProjectCommandCanExecute(ItemViewModel projectItem)
	{
		if (projectItem != null && projectItem.IsProject && !projectItem.IsLocked)
		{
			return true;
		}
		if (projectItem == null && SelectedFileItem != null && SelectedFileItem.IsProject && !SelectedFileItem.IsLocked)
		{
			return true;
		}
		return false;
	}

	private void OnOpenProjectCommandExecute(ItemViewModel projectItem)
	{
		if (projectItem == null)
		{
			projectItem = SelectedFileItem;
		}
		if (projectItem != null && projectItem.IsProject && !projectItem.IsLocked)
		{
			TiaProjectValidator tiaProjectValidator = new TiaProjectValidator(_appSettings, _textProvider, _popupService);
			// A local file that fails validation reloads the current list instead of opening.
			if (!projectItem.IsCloudProject && !tiaProjectValidator.CanUseLocalFile(projectItem.ProjectFile.FileInfo, true))
			{
				ReloadProjectCommand.Execute();
				return;
			}
			// Items without a file path are opened as cloud projects by Id and added to the recent
			// files. Items with a path are opened from disk.
			FileOpenCommand fileOpenCommand = string.IsNullOrEmpty(projectItem.FilePath) ? new CloudFileOpenCommand(_popupService)
			{
				ProjectName = projectItem.Name,
				ProjectId = projectItem.ProjectId,
				AddInRecentFiles = true
			} : new FileOpenCommand(_popupService)
			{
				FilePath = projectItem.FilePath
			};
			// Subscribed before Execute so the waiting state reached while opening selects a
			// project. The unsubscribe after Execute removes the handler if that state was never
			// reached.
			_stateMachineClientBusiness.Subscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByFileOpen);
			fileOpenCommand.ProjectValidationCallback = delegate(bool isValid)
			{
				// The callback always stops the waiting popup. A valid project raises
				// ProjectOpening, and an invalid one refreshes the cloud list when it is shown.
				_infoWaitingPopup.StopWaitingPopUp();
				if (isValid)
				{
					this.ProjectOpening?.Invoke();
				}
				else if (SelectedProjectType == FileTypes.Cloud)
				{
					DetermineCloudProjectsAsync();
				}
			};
			fileOpenCommand.Execute(null);
			// The result is read right after Execute. A valid result may carry a popup that is
			// shown to the user.
			LoadTiaSolutionResult loadTiaSolutionResult = fileOpenCommand.LoadTiaSolutionResult;
			if (loadTiaSolutionResult.IsValid)
			{
				PopupToShow popupToShow = loadTiaSolutionResult.PopupToShow;
				if (popupToShow != null)
				{
					_popupService.ShowMessage(popupToShow.Title, popupToShow.Description, popupToShow.PopupButtons, popupToShow.PopupIcon);
				}
			}
			_stateMachineClientBusiness.Unsubscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByFileOpen);
		}
	}

	private void OnProjectCreatedMessage(ProjectCreatedMessage message)
	{
		// A message without a project throws before the handler is removed, so the subscription
		// then stays active.
		ArgumentNullException.ThrowIfNull(message, nameof(message));
		if (null == message.Project)
		{
			throw new LoadSaveException("message has no project");
		}
		_messenger.Unsubscribe<ProjectCreatedMessage>(OnProjectCreatedMessage);
		_stateMachineClientBusiness.SelectProject(message.Project);
	}

	private bool OnReloadProjectCommandCanExecute()
	{
		// Reload is disabled while the current list is loading. Unknown is always allowed, and
		// executing it does nothing.
		switch (SelectedProjectType)
		{
		case FileTypes.Cloud:
			return !LoadingCloudProjects;
		case FileTypes.Local:
			return !LoadingRecentLocalProjects;
		case FileTypes.Recent:
			return !LoadingRecentProjects;
		case FileTypes.Unknown:
			return true;
		default:
			throw new ArgumentOutOfRangeException("SelectedProjectType", SelectedProjectType, "Unsupported value of enum type.");
		}
	}

	private void OnReloadProjectCommandExecute()
	{
		switch (SelectedProjectType)
		{
		case FileTypes.Cloud:
			if (!LoadingCloudProjects)
			{
				DetermineCloudProjectsAsync();
			}
			break;
		case FileTypes.Local:
			if (!LoadingRecentLocalProjects)
			{
				DetermineRecentProjectsAsync();
			}
			break;
		case FileTypes.Recent:
			if (!LoadingRecentProjects)
			{
				DetermineRecentProjectsByAppSettingsAsync();
			}
			break;
		case FileTypes.Unknown:
			break;
		default:
			throw new ArgumentOutOfRangeException("SelectedProjectType", SelectedProjectType, "Unsupported value of enum type.");
		}
		// Runs even when the load was skipped, so command states match the loading flags.
		RefreshCommands();
	}

	private bool OnRemoveItemCommandCanExecute()
	{
		return SelectedFileItem != null;
	}

	private void OnRemoveItemCommandExecute()
	{
		if (SelectedFileItem == null)
		{
			return;
		}
		// Only cloud items can be removed. Local and recent items are left as they are, and a
		// cloud folder throws.
		switch (SelectedProjectType)
		{
		case FileTypes.Cloud:
		{
			if (!SelectedFileItem.IsProject)
			{
				throw new NotImplementedException("Has not been specified or cloud interface does not support this functionality.");
			}
			// An empty delete result is treated as failure. Otherwise a locked file wins over a
			// not-found file. Only a result with neither status reloads the list directly, while
			// the error paths reload through ShowErrorBoxOnOpenProjekt.
			List<ServerFile> list = _serverFileService.Delete(new ServerFile(SelectedFileItem.ProjectId)).ToList();
			if (!list.Any())
			{
				ShowErrorBoxOnOpenProjekt("LoadSave.Cloud.RemoveFailed.Header", "LoadSave.Cloud.RemoveFailed.Text");
			}
			else if (list.Any((ServerFile file) => file.Status == FileStatus.Locked))
			{
				ShowErrorBoxOnOpenProjekt("LoadSave.Cloud.OpenError.Locked.Title", "LoadSave.Cloud.OpenError.Locked.Text");
			}
			else if (list.Any((ServerFile file) => file.Status == FileStatus.NotFound))
			{
				ShowErrorBoxOnOpenProjekt("LoadSave.Cloud.OpenError.NotFound.Title", "LoadSave.Cloud.OpenError.NotFound.Text");
			}
			else
			{
				DetermineCloudProjectsAsync();
			}
			break;
		}
		default:
			throw new ArgumentOutOfRangeException();
		case FileTypes.Local:
		case FileTypes.Recent:
			break;
		}
	}

	private bool OnRenameCommandCanExecute()
	{
		return !string.IsNullOrEmpty(Rename);
	}

	private void OnRenameCommandExecute()
	{
		if (string.IsNullOrEmpty(Rename))
		{
			return;
		}
		switch (SelectedProjectType)
		{
		default:
			throw new ArgumentOutOfRangeException();
		case FileTypes.Cloud:
		case FileTypes.Local:
		case FileTypes.Recent:
			break;
		}
		Rename = null;
	}

	private void OnSaveAsProjectCommandExecute()
	{
		ShowLoadSaveCommand showLoadSaveCommand = new ShowLoadSaveCommand
		{
			ProjectAction = ProjectActions.SaveAs
		};
		// Maps the current tab to the preferred target: Cloud to Cloud, Local to Local, and
		// anything else to a user choice.
		switch (SelectedProjectType)
		{
		case FileTypes.Cloud:
			showLoadSaveCommand.PreferTargetPlatform = TargetPlatform.Cloud;
			break;
		case FileTypes.Local:
			showLoadSaveCommand.PreferTargetPlatform = TargetPlatform.Local;
			break;
		case FileTypes.Recent:
			showLoadSaveCommand.PreferTargetPlatform = TargetPlatform.UserSelection;
			break;
		default:
			showLoadSaveCommand.PreferTargetPlatform = TargetPlatform.UserSelection;
			break;
		}
		showLoadSaveCommand.Execute(null);
		RefreshCommands();
	}

	private bool OnSaveProjectCommandCanExecute()
	{
		// Unsaved changes always allow saving. Without changes, saving is allowed only when the
		// active file's format differs from the tab's format. For example, an active "a.tia" in
		// the Cloud tab gives ".tia" != ".tiacloud", so true. The same file in the Local tab gives
		// false.
		if (_changeTrackingService.Manager.HasSubjectChanged)
		{
			return true;
		}
		string activTiaFilePath = _appComponent.FileProperties.ActivTiaFilePath;
		if (string.IsNullOrEmpty(activTiaFilePath))
		{
			return false;
		}
		return SelectedProjectType switch
		{
			FileTypes.Cloud => Path.GetExtension(activTiaFilePath) != ".tiacloud", 
			FileTypes.Local => Path.GetExtension(activTiaFilePath) != ".tia", 
			FileTypes.Recent => false, 
			_ => throw new ArgumentOutOfRangeException("SelectedProjectType", SelectedProjectType, null), 
		};
	}

	private void OnSaveProjectCommandExecute()
	{
		ProjectActions projectActions = ProjectActions.Save;
		ShowLoadSaveCommand showLoadSaveCommand = new ShowLoadSaveCommand
		{
			ProjectAction = projectActions
		};
		switch (SelectedProjectType)
		{
		case FileTypes.Cloud:
			showLoadSaveCommand.PreferTargetPlatform = TargetPlatform.Cloud;
			break;
		case FileTypes.Local:
			showLoadSaveCommand.PreferTargetPlatform = TargetPlatform.Local;
			break;
		// Recent sets no preferred platform, so the command keeps its own initial value.
		case FileTypes.Recent:
			break;
		default:
			showLoadSaveCommand.PreferTargetPlatform = TargetPlatform.UserSelection;
			break;
		}
		showLoadSaveCommand.Execute(null);
		RefreshCommands();
	}

	private bool OnSearchBackCommandCanExecute()
	{
		if (string.IsNullOrEmpty(SearchText))
		{
			return false;
		}
		return SearchItems(SearchText).Any();
	}

	private void OnSearchBackCommandExecute()
	{
		if (SelectedFileItem == null)
		{
			return;
		}
		// Moves to the previous match and wraps around. With 3 matches and index 0, index -1 is
		// below 0, so the last match is chosen. A selection not in the list (IndexOf -1) also
		// gives the last match.
		List<ItemViewModel> list = SearchItems(SearchText).ToList();
		int selectedIndex = list.IndexOf(SelectedFileItem);
		SelectedFileItem = ((selectedIndex - 1 < 0) ? list.LastOrDefault() : list[selectedIndex - 1]);
	}

	private bool OnSearchNextCommandCanExecute()
	{
		if (string.IsNullOrEmpty(SearchText))
		{
			return false;
		}
		return SearchItems(SearchText).Any();
	}

	private void OnSearchNextCommandExecute()
	{
		if (SelectedFileItem == null)
		{
			return;
		}
		// Moves to the next match and wraps around. With 3 matches and index 2, index 3 is at
		// least Count, so the first match is chosen. A selection not in the list gives index 0,
		// the first match.
		List<ItemViewModel> list = SearchItems(SearchText).ToList();
		int selectedIndex = list.IndexOf(SelectedFileItem);
		SelectedFileItem = ((selectedIndex + 1 >= list.Count) ? list.FirstOrDefault() : list[selectedIndex + 1]);
	}

	private void OnShareLinkApplied()
	{
		this.ProjectOpening?.Invoke();
	}

	private void OnShareStatusChanged()
	{
		ReloadProjectCommand.Execute();
	}

	private bool OnUnlockFileCommandCanExecute(ItemViewModel projectItem)
	{
		if (projectItem == null)
		{
			return false;
		}
		return projectItem.IsProject && projectItem.IsLocked;
	}

	private void OnUnlockFileCommandExecute(ItemViewModel projectItem)
	{
		if (projectItem == null)
		{
			return;
		}
		// Only server files can be unlocked. A local item throws even though can-execute allows
		// any locked project.
		if (!projectItem.IsCloudProject)
		{
			throw new Exception("Files that do not come from the server, can not be unlocked.");
		}
		// Only Cancel stops the unlock. Any other close result unlocks the file and reloads the
		// current list.
		if (_popupService.ShowMessage(_textProvider.GetText("LoadSave.Cloud.Unlocked.Header"), _textProvider.GetText("LoadSave.Cloud.Unlocked.Text"), PopupButtons.OkCancel, PopupIcon.Warning).ResultState == PopupCloseStates.Cancel)
		{
			return;
		}
		else
		{
			_serverFileService.UnlockFile(new ServerFile(projectItem.ProjectId));
			OnReloadProjectCommandExecute();
		}
	}

	/// <summary>
	/// Selects the item for the active solution in a freshly loaded list. It returns false for an
	/// empty active path, for the one-time skip after an explicit type, for an extension that does
	/// not match, or when no item is found.
	/// </summary>
	private bool PreSelectProject(FileTypes allowedType, bool setProjectType = true)
	{
		string activTiaFilePath = _appComponent.FileProperties.ActivTiaFilePath;
		if (string.IsNullOrEmpty(activTiaFilePath))
		{
			return false;
		}
		if (_isProjectTypeFromOutside)
		{
			_isProjectTypeFromOutside = false;
			return false;
		}
		switch (allowedType)
		{
		case FileTypes.Cloud:
		{
			if (Path.GetExtension(activTiaFilePath) != ".tiacloud")
			{
				return false;
			}

			Solution solution = _solutionGraph.GetSolution();
			if (null == solution)
			{
				return false;
			}

			// Cloud items are matched by solution Id anywhere in the flattened tree. Local items
			// are matched by exact file path.
			ItemViewModel item = CloudProjects.SelectMany(GetAllCloudItems).FirstOrDefault((ItemViewModel project) => project.ProjectId == solution.Id);
			if (item == null)
			{
				return false;
			}
			if (setProjectType)
			{
				SelectedProjectType = FileTypes.Cloud;
			}
			SelectedFileItem = item;
			return true;
		}
		case FileTypes.Local:
		{
			if (Path.GetExtension(activTiaFilePath) != ".tia")
			{
				return false;
			}
			ItemViewModel item = LocalProjects.FirstOrDefault((ItemViewModel project) => project.FilePath == activTiaFilePath);
			if (item == null)
			{
				return false;
			}
			if (setProjectType)
			{
				SelectedProjectType = FileTypes.Local;
			}
			SelectedFileItem = item;
			return true;
		}
		// Recent tries the local match first and then the cloud match, without switching tabs in
		// between. It then keeps the Recent tab, which the setter treats as no change.
		case FileTypes.Recent:
			if (PreSelectProject(FileTypes.Local, setProjectType: false))
			{
				SelectedProjectType = FileTypes.Recent;
				return true;
			}
			if (PreSelectProject(FileTypes.Cloud, setProjectType: false))
			{
				SelectedProjectType = FileTypes.Recent;
				return true;
			}
			return false;
		default:
			throw new ArgumentOutOfRangeException("allowedType", allowedType, null);
		}
	}

	public override void Refresh()
	{
		base.Refresh();
		OnPropertyChanged("SelectedProjectType");
	}

	private void RefreshCommands()
	{
		RemoveItemCommand?.RaiseCanExecuteChanged();
		SearchNextCommand?.RaiseCanExecuteChanged();
		SearchBackCommand?.RaiseCanExecuteChanged();
		RenameCommand?.RaiseCanExecuteChanged();
		NewCloudFolderCommand?.RaiseCanExecuteChanged();
		OpenProjectCommand?.RaiseCanExecuteChanged();
		DoubleClickProjectCommand?.RaiseCanExecuteChanged();
		UnlockFileCommand?.RaiseCanExecuteChanged();
		BrowseLocalCommand?.RaiseCanExecuteChanged();
		NewProjectCommand?.RaiseCanExecuteChanged();
		SaveProjectCommand?.RaiseCanExecuteChanged();
		SaveAsProjectCommand?.RaiseCanExecuteChanged();
		ReloadProjectCommand?.RaiseCanExecuteChanged();
		// Recomputed here, so every state change that refreshes commands also updates the share
		// flag.
		ProjectCanBeShared = GetProjectCanBeShared();
	}

	private void RegisterCommands()
	{
		RemoveItemCommand = new DelegateCommand(OnRemoveItemCommandExecute, OnRemoveItemCommandCanExecute);
		SearchNextCommand = new DelegateCommand(OnSearchNextCommandExecute, OnSearchNextCommandCanExecute);
		SearchBackCommand = new DelegateCommand(OnSearchBackCommandExecute, OnSearchBackCommandCanExecute);
		RenameCommand = new DelegateCommand(OnRenameCommandExecute, OnRenameCommandCanExecute);
		NewCloudFolderCommand = new DelegateCommand(OnNewCloudFolderCommandExecute, OnNewCloudFolderCommandCanExecute);
		OpenProjectCommand = new DelegateCommand<ItemViewModel>(OnOpenProjectCommandExecute, OnOpenProjectCommandCanExecute);
		DoubleClickProjectCommand = new DelegateCommand(OnDoubleClickProjectCommandExecute, OnDoubleClickProjectCommandCanExecute);
		UnlockFileCommand = new DelegateCommand<ItemViewModel>(OnUnlockFileCommandExecute, OnUnlockFileCommandCanExecute);
		BrowseLocalCommand = new DelegateCommand(OnBrowseLocalCommandExecute);
		NewProjectCommand = new DelegateCommand(OnNewProjectCommandExecute, OnNewProjectCommandCanExecute);
		SaveProjectCommand = new DelegateCommand(OnSaveProjectCommandExecute, OnSaveProjectCommandCanExecute);
		SaveAsProjectCommand = new DelegateCommand(OnSaveAsProjectCommandExecute);
		ReloadProjectCommand = new DelegateCommand(OnReloadProjectCommandExecute, OnReloadProjectCommandCanExecute);
	}

	private void ResetCloudInfos()
	{
		IsCloudLogout = false;
		HasCloudConnectionExcpetion = false;
		LoadingCloudProjects = false;
		OnPropertyChanged("NoInternet");
	}

	private IEnumerable<ItemViewModel> SearchCloudItems(string searchText)
	{
		// Case-insensitive substring match over the whole flattened cloud tree. A null search text
		// is treated as empty, so every item with a name matches. Items without a name never
		// match.
		return CloudProjects.SelectMany(GetAllCloudItems).Where(delegate(ItemViewModel item)
		{
			string name = item?.Name;
			return !string.IsNullOrEmpty(name) && name.ToLower().Contains((searchText ?? string.Empty).ToLower());
		});
	}

	private IEnumerable<ItemViewModel> SearchItems(string searchText)
	{
		// Results are copied into a list so callers can index them. The Unknown type throws.
		return SelectedProjectType switch
		{
			FileTypes.Local => SearchLocalItems(searchText).ToList(), 
			FileTypes.Cloud => SearchCloudItems(searchText).ToList(), 
			FileTypes.Recent => SearchRecentItems(searchText).ToList(), 
			_ => throw new ArgumentOutOfRangeException(), 
		};
	}

	private IEnumerable<ItemViewModel> SearchLocalItems(string searchText)
	{
		return from item in LocalProjects
			where !string.IsNullOrEmpty(item?.Name) && item.Name.ToLower().Contains((searchText ?? string.Empty).ToLower())
			select item;
	}

	private IEnumerable<ItemViewModel> SearchRecentItems(string searchText)
	{
		return from item in RecentProjects
			where !string.IsNullOrEmpty(item?.Name) && item.Name.ToLower().Contains((searchText ?? string.Empty).ToLower())
			select item;
	}

	private void ShowErrorBoxOnOpenProjekt(string titleId, string contentId)
	{
		// Clears any pending open handler and waiting popup before the warning, then refreshes the
		// cloud list when it is shown.
		_stateMachineClientBusiness.Unsubscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByFileOpen);
		_infoWaitingPopup.StopWaitingPopUp();
		_popupService.ShowMessage(_textProvider.GetText(titleId), _textProvider.GetText(contentId), PopupButtons.Ok, PopupIcon.Warning);
		if (SelectedProjectType == FileTypes.Cloud)
		{
			DetermineCloudProjectsAsync();
		}
	}

	private void UnregisterCommands()
	{
		RemoveItemCommand = null;
		SearchNextCommand = null;
		SearchBackCommand = null;
		RenameCommand = null;
		NewCloudFolderCommand = null;
		OpenProjectCommand = null;
		UnlockFileCommand = null;
		BrowseLocalCommand = null;
		NewProjectCommand = null;
		SaveProjectCommand = null;
		SaveAsProjectCommand = null;
		ReloadProjectCommand = null;
	}

	/// <summary>
	/// Raised by the double-click command for the hosting view to handle.
	/// </summary>
	public event EventHandler ProjectDoubleClicked;

	/// <summary>
	/// Raised when an opened project passes validation or a share link is applied.
	/// </summary>
	public event Action ProjectOpening;
}
