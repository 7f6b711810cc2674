/*
 * Backs the share-project popup. It turns sharing of the current cloud project on and off in two
 * exclusive modes, plain sharing and collaborative working, and it receives a project from a
 * pasted share link. All sharing state lives in one server sharing-info object, from which the
 * links, active flags, button texts and command states are derived, so RefreshSharingInfos must
 * run after each change to it. Server calls go through the server file service. A received project
 * is written to a temp folder, opened with the file-open command, and then given a selected
 * project through state-machine and messenger callbacks.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;
using System;
using System.IO;
using Cyravex;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.ViewModels
{
    internal class ShareProjectViewModel : BasePopupViewModel
    {
        /// <summary>
        /// Raised after either activation command switches sharing on or off; switching from one
        /// mode to the other raises it twice, once for the deactivation that runs first.
        /// </summary>
        public event Action ShareStatusChanged;
        /// <summary>
        /// Raised only at the end of a successful apply, after the received project was opened and
        /// the popup closed.
        /// </summary>
        public event Action ShareLinkApplied;

        /// <summary>
        /// Subfolder of the system temp path that receives downloaded projects; its trailing
        /// separator carries into the full path, so the prefix check on apply accepts only paths
        /// inside it, not a sibling folder whose name merely starts the same way.
        /// </summary>
        public const string CloudTempFolder = @"TiaSelectionProjects\";
        private readonly IAppComponent _appComponent;
        private readonly ICommercialService _commercialService;
        private readonly ITextProvider<string> _textProvider;
        private readonly IClipboard _clipboard;
        /// <summary>
        /// The server's current sharing state for this project, or null when nothing is shared; its
        /// CollaborativeWorking flag decides whether ShareUrl appears as SharedLink or as
        /// CollaborativeLink, so at most one of the two is non-null.
        /// </summary>
        private ServerSharingInfo _currentSharingInfo;
        /// <summary>
        /// When set, this id is shared instead of the active solution's, and the project counts as
        /// a cloud project without looking at the open file.
        /// </summary>
        private string _explicitProjectIdToShare;
        private string _linkToApply;
        private readonly IMallLoginPresenter _loginPresenter;
        private IMessenger _messenger;
        private INavigationManager _navigationManager;
        private IServerFileService _serverFileService;
        private ISolutionGraph _solutionGraph;
        private IStateMachineClientBusiness _stateMachineClientBusiness;

        public ShareProjectViewModel(ITextProvider<string> textProvider, ICommercialService commercialService, 
            IAppComponent appComponent, IClipboard clipboard, string explicitProjectIdToShare, IPopupService popupService)
        {
            PopupService = popupService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _explicitProjectIdToShare = explicitProjectIdToShare;
            _appComponent = appComponent;
            _clipboard = clipboard;

            // Subscribing here lets sign-in and sign-out refresh IsLoggedIn, the login presenter
            // and the command states while the popup is open.
            _commercialService.MallConnectionChanged += OnMallConnectionChanged;
            // Commands are created before the existing sharing state is loaded, so the refresh at
            // the end of that load reaches them.
            CreateCommands();

            _loginPresenter = MallLoginFactory.GetMallLoginPresenter(popupService);
            OnPropertyChanged(nameof(LoginPresenter));

            InitExistingSharingInformation();
        }

        #region Properties

        /// <summary>
        /// Shows the deactivate text while a collaborative link exists, the activate text
        /// otherwise; the sharing button below uses the same two keys keyed on SharedLink.
        /// </summary>
        public string ActivateCollaborativeWorkingButtonText
        {
            get
            {
                if(!string.IsNullOrEmpty(CollaborativeLink))
                {
                    return _textProvider.GetText("Solutions.ShareProject.Deactivate");
                }
                else
                {
                    return _textProvider.GetText("Solutions.ShareProject.Activate");
                }
            }
        }

        public DelegateCommand ActivateCollaborativeWorkingCommand { get; set; }

        public string ActivateSharingButtonText
        {
            get
            {
                if(!string.IsNullOrEmpty(SharedLink))
                {
                    return _textProvider.GetText("Solutions.ShareProject.Deactivate");
                }
                else
                {
                    return _textProvider.GetText("Solutions.ShareProject.Activate");
                }
            }
        }

        public DelegateCommand ActivateSharingCommand { get; set; }

        public DelegateCommand ApplySharingLinkCommand { get; set; }

        /// <summary>
        /// True only when a collaborative link exists; info with an empty ShareUrl counts as
        /// inactive.
        /// </summary>
        public bool CollaborativeIsActive
        {
            get
            {
                return !string.IsNullOrEmpty(CollaborativeLink);
            }
        }

        public string CollaborativeLink
        {
            get
            {
                if(_currentSharingInfo == null || !_currentSharingInfo.CollaborativeWorking)
                {
                    return null;
                }

                return _currentSharingInfo.ShareUrl;
            }
        }

        public DelegateCommand CopyLinkToClipboardCommand { get; set; }

        /// <summary>
        /// Recomputed on every read, so a change of the open file shows up the next time the
        /// binding or a CanExecute asks.
        /// </summary>
        public bool IsCurrentProjectCloudProject
        {
            get
            {
                return CurrentProjectIsCloudProject();
            }
        }

        public bool IsLoggedIn
        {
            get
            {
                return _commercialService.IsSignedInToMall();
            }
        }

        /// <summary>
        /// Each edit re-evaluates the apply command, which is enabled only while signed in and the
        /// link is non-empty.
        /// </summary>
        public string LinkToApply
        {
            get
            {
                return _linkToApply;
            }
            set
            {
                _linkToApply = value;
                OnPropertyChanged(nameof(LinkToApply));
                RefreshCommands();
            }
        }

        public IMallLoginPresenter LoginPresenter
        {
            get
            {
                return _loginPresenter;
            }
        }

        /// <summary>
        /// This and the other service properties resolve from the service locator on first use and
        /// cache the instance in their backing field.
        /// </summary>
        private IMessenger Messenger
        {
            get
            {
                return _messenger ?? (_messenger = Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IMessenger>());
            }
        }

        private INavigationManager NavigationManager
        {
            get
            {
                return _navigationManager ?? (_navigationManager = Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<INavigationManager>());
            }
        }

        public IPopupService PopupService { get; }

        public IServerFileService ServerFileService
        {
            get
            {
                return _serverFileService ?? (_serverFileService = Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IServerFileService>());
            }
        }

        /// <summary>
        /// Null unless sharing info exists in plain sharing mode; the mirror image of
        /// CollaborativeLink.
        /// </summary>
        public string SharedLink
        {
            get
            {
                if(_currentSharingInfo == null || _currentSharingInfo.CollaborativeWorking)
                {
                    return null;
                }

                return _currentSharingInfo.ShareUrl;
            }
        }

        public bool SharingIsActive
        {
            get
            {
                return !string.IsNullOrEmpty(SharedLink);
            }
        }

        public DelegateCommand ShowRestrictionSettingsCommand { get; set; }

        public ISolutionGraph SolutionGraph
        {
            get
            {
                return _solutionGraph ?? (_solutionGraph = Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<ISolutionGraph>());
            }
        }

        private IStateMachineClientBusiness StateMachineClientBusiness
        {
            get
            {
                return _stateMachineClientBusiness ?? (_stateMachineClientBusiness = Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>());
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Each command pairs an execute handler with a CanExecute check; RefreshCommands makes
        /// them all re-evaluate.
        /// </summary>
        private void CreateCommands()
        {
            ActivateSharingCommand = new DelegateCommand(OnActivateSharingCommandExecute, OnActivateSharingCommandCanExecute);
            ActivateCollaborativeWorkingCommand = new DelegateCommand(OnActivateCollaborativeWorkingCommandExecute, OnActivateCollaborativeWorkingCommandCanExecute);
            ApplySharingLinkCommand = new DelegateCommand(OnApplySharingLinkCommandExecute, OnApplySharingLinkCommandCanExecute);
            ShowRestrictionSettingsCommand = new DelegateCommand(OnShowRestrictionSettingsExecute, OnShowRestrictionSettingsCanExecute);
            CopyLinkToClipboardCommand = new DelegateCommand(OnCopyLinkToClipboardExecute, OnCopyLinkToClipboardCanExecute);
        }

        /// <summary>
        /// An explicit id wins; otherwise only an active file whose extension is exactly .tiacloud
        /// qualifies, compared case-sensitively, so p.tiacloud passes while p.TIACLOUD and a
        /// project with no file path do not.
        /// </summary>
        private bool CurrentProjectIsCloudProject()
        {
            if(!string.IsNullOrEmpty(_explicitProjectIdToShare))
            {
                return true;
            }

            if(string.IsNullOrEmpty(_appComponent?.FileProperties?.ActivTiaFilePath))
            {
                return false;
            }

            if(Path.GetExtension(_appComponent.FileProperties.ActivTiaFilePath) == ".tiacloud")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Besides the base cleanup, disposes the login presenter that the constructor obtained.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            ActivateCollaborativeWorkingCommand = null;
            ActivateSharingCommand = null;
            ApplySharingLinkCommand = null;
            _explicitProjectIdToShare = null;
            _loginPresenter?.Dispose();
        }

        /// <summary>
        /// Returns the explicit id if given, else the active solution's id, or null when no
        /// solution is loaded; callers treat null and empty alike as nothing to share.
        /// </summary>
        private string GetProjectIdToUse()
        {
            if(!string.IsNullOrEmpty(_explicitProjectIdToShare))
            {
                return _explicitProjectIdToShare;
            }

            Solution activeSolution = SolutionGraph?.GetSolution();

            if(activeSolution == null)
            {
                return null;
            }

            return activeSolution.Id;
        }

        /// <summary>
        /// No name is known for an explicitly given id, so an empty name is sent with it; otherwise
        /// the active solution's name, which may be null.
        /// </summary>
        private string GetProjectNameToUse()
        {
            if(!string.IsNullOrEmpty(_explicitProjectIdToShare))
            {
                return string.Empty;
            }

            return SolutionGraph?.GetSolution()?.Name;
        }

        /// <summary>
        /// Uses the same three conditions as the activation commands' CanExecute; if any fails the
        /// info is cleared without a server call, otherwise the server is asked for this project's
        /// existing sharing.
        /// </summary>
        private void InitExistingSharingInformation()
        {
            if(!IsLoggedIn || string.IsNullOrEmpty(GetProjectIdToUse()) || !CurrentProjectIsCloudProject())
            {
                _currentSharingInfo = null;
                RefreshSharingInfos();
                return;
            }

            ServerFile ftsFile = new ServerFile(GetProjectIdToUse()) { Name = GetProjectNameToUse() };
            _currentSharingInfo = ServerFileService.SharingGetExistingInformation(ftsFile);
            RefreshSharingInfos();
        }

        private bool OnActivateCollaborativeWorkingCommandCanExecute()
        {
            if(!IsLoggedIn || string.IsNullOrEmpty(GetProjectIdToUse()) || !CurrentProjectIsCloudProject())
            {
                return false;
            }

            return true;
        }

        private void OnActivateCollaborativeWorkingCommandExecute()
        {
            if(string.IsNullOrEmpty(GetProjectIdToUse()))
            {
                return;
            }

            // Modes are exclusive: if plain sharing is on, running its command first switches it
            // off and nulls _currentSharingInfo, so the code below then takes the activate branch.
            // Example: with sharing active, a click here deactivates sharing and then activates
            // collaborative working.
            if(SharingIsActive)
            {
                ActivateSharingCommand.Execute();
            }

            ServerFile ftsFile = new ServerFile(GetProjectIdToUse()) { Name = GetProjectNameToUse() };

            // Non-null info here means this click switches sharing off; otherwise the server
            // activates it and its answer becomes the current info.
            if(_currentSharingInfo != null)
            {
                ServerFileService.SharingDeactivate(ftsFile);
                _currentSharingInfo = null;
            }
            else
            {
                // The true flag requests collaborative working; the plain sharing command passes
                // false.
                ServerSharingInfo sharingInfo = ServerFileService.SharingActivate(ftsFile, true);
                _currentSharingInfo = sharingInfo;
            }

            RefreshSharingInfos();
            ShareStatusChanged?.Invoke();
        }

        private bool OnActivateSharingCommandCanExecute()
        {
            if(!IsLoggedIn || string.IsNullOrEmpty(GetProjectIdToUse()) || !CurrentProjectIsCloudProject())
            {
                return false;
            }

            return true;
        }

        private void OnActivateSharingCommandExecute()
        {
            if(string.IsNullOrEmpty(GetProjectIdToUse()))
            {
                return;
            }

            // Mirror of the collaborative command: an active collaborative link is switched off
            // first so plain sharing can then be activated.
            if(CollaborativeIsActive)
            {
                ActivateCollaborativeWorkingCommand.Execute();
            }

            ServerFile ftsFile = new ServerFile(GetProjectIdToUse()) { Name = GetProjectNameToUse() };

            if(_currentSharingInfo != null)
            {
                ServerFileService.SharingDeactivate(ftsFile);
                _currentSharingInfo = null;
            }
            else
            {
                ServerSharingInfo sharingInfo = ServerFileService.SharingActivate(ftsFile, false);
                _currentSharingInfo = sharingInfo;
            }

            RefreshSharingInfos();
            ShareStatusChanged?.Invoke();
        }

        private bool OnApplySharingLinkCommandCanExecute()
        {
            if(!IsLoggedIn)
            {
                return false;
            }

            return !string.IsNullOrEmpty(LinkToApply);
        }

        private void OnApplySharingLinkCommandExecute()
        {
            if(string.IsNullOrEmpty(LinkToApply))
            {
                return;
            }

            #region GET FILE ID FROM LINK + LOAD SHARING INFO

            // Empty stays the result when parsing throws, so the check below ends the method after
            // the warning; a link that yields no shareId value also ends there, but without a
            // message.
            string fileId = string.Empty;

            try
            {
                // The Uri constructor throws for text that is not an absolute URI; the id is read
                // from the query part, so a query of ?shareId=abc gives abc.
                fileId = HttpUtilityWrapper.ParseQueryStringAndGet(new Uri(LinkToApply).Query, "shareId");
            }
            catch(Exception ex)
            {
                GLog.Info(this, ex, "Link could not be parsed: " + LinkToApply);
                PopupService.ShowMessage(_textProvider.GetText("ShareProject.Receive.LinkInvalid.Header"),
                    _textProvider.GetText("ShareProject.Receive.LinkInvalid"), PopupButtons.Ok, PopupIcon.Warning);
            }

            if(string.IsNullOrEmpty(fileId))
            {
                return;
            }

            ServerSharingInfo sharingInfo = ServerFileService.SharingGetExistingInformation(new ServerFile(fileId));

            if(sharingInfo == null)
            {
                PopupService.ShowMessage(_textProvider.GetText("ShareProject.Receive.LinkInvalid.Header"),
                    _textProvider.GetText("ShareProject.Receive.LinkInvalid"), PopupButtons.Ok, PopupIcon.Warning);
                return;
            }

            // ExpireDate is nullable; a null expiry compares false here and so does not count as
            // expired, while zero or a negative value does.
            if(sharingInfo.ExpireDate <= 0)
            {
                PopupService.ShowMessage(_textProvider.GetText("ShareProject.Receive.LinkExpired.Header"),
                    _textProvider.GetText("ShareProject.Receive.LinkExpired"), PopupButtons.Ok, PopupIcon.Warning);
                return;
            }

            #endregion GET FILE ID FROM LINK + LOAD SHARING INFO

            #region REQUEST PASSWORD IF NEEDED

            // Cancelling the password prompt aborts the apply; an empty entry leaves the info's
            // password as it was and still proceeds.
            if(sharingInfo.HasPassword)
            {
                PasswordPromptViewModel passwordViewModel = new PasswordPromptViewModel(sharingInfo);
                PopupResult passwordPopupResult = PopupService?.ShowModal<Views.PasswordPromptPopup>(passwordViewModel);

                if(passwordPopupResult == null || passwordPopupResult.ResultState != PopupCloseStates.Ok)
                {
                    return;
                }

                if(!string.IsNullOrEmpty(passwordViewModel.Password))
                {
                    sharingInfo.Password = passwordViewModel.Password;
                }
            }

            #endregion REQUEST PASSWORD IF NEEDED

            #region DOWNLOAD FILE

            // The checks below run in order: wrong password (only for protected links), locked,
            // then missing file or content; each shows its own warning and stops.
            ServerFile ftsFile = ServerFileService.SharingApplyAndReceive(sharingInfo);

            if(sharingInfo.HasPassword && ftsFile != null && ftsFile.Status == FileStatus.WrongPassword)
            {
                PopupService.ShowMessage(_textProvider.GetText("ShareProject.Receive.InvalidPassword.Header"),
                    _textProvider.GetText("ShareProject.Receive.InvalidPassword"), PopupButtons.Ok, PopupIcon.Warning);
                return;
            }

            if(ftsFile != null && ftsFile.Status == FileStatus.Locked)
            {
                // The localized text is a format string whose placeholder receives the downloaded
                // file's name.
                string messageText = string.Format(_textProvider.GetText("ShareProject.Receive.CollaborativeObjectAddedButLockedTextId"), ftsFile.Name);
                PopupService.ShowMessage(_textProvider.GetText("Locked.Solution"), messageText, PopupButtons.Ok, PopupIcon.Warning);
                return;
            }

            if(ftsFile == null || ftsFile.Status == FileStatus.NotFoundOrAccessDenied || ftsFile.Content == null)
            {
                PopupService.ShowMessage(_textProvider.GetText("ShareProject.Receive.LinkInvalid.Header"),
                    _textProvider.GetText("ShareProject.Receive.LinkInvalid"), PopupButtons.Ok, PopupIcon.Warning);
                return;
            }

            // GetFullPath resolves any .. segments in the received name, so a name that climbs out
            // of the temp folder fails the prefix check below and is refused.
            string targetFolder = Path.GetFullPath(Path.Combine(Path.GetTempPath(), CloudTempFolder));
            string targetPath = Path.GetFullPath(Path.Combine(targetFolder, ftsFile.Name + ".tiacloud"));

            if(!targetPath.StartsWith(targetFolder, StringComparison.OrdinalIgnoreCase))
            {
                PopupService.ShowMessage(_textProvider.GetText("ShareProject.Receive.LinkInvalid.Header"),
                    _textProvider.GetText("ShareProject.Receive.LinkInvalid"), PopupButtons.Ok, PopupIcon.Warning);
                return;
            }

            FileOpenCommand openCommand = new FileOpenCommand(PopupService);
            // Subscribed before opening so the handler catches the waiting-for-input state the
            // open leads to; the handler removes itself when it runs.
            StateMachineClientBusiness.Subscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByFileOpen);

            if(ftsFile.Content == null)
            {
                return;
            }

            // CreateDirectory does nothing if the folder exists, and FileMode.Create overwrites an
            // earlier download with the same name.
            Directory.CreateDirectory(targetFolder);

            using(FileStream filestream = new FileStream(targetPath, FileMode.Create, FileAccess.Write))
            {
                ftsFile.Content.CopyTo(filestream);
            }

            openCommand.FilePath = targetPath;
            openCommand.AddInRecentFiles = true;
            openCommand.Execute(null);

            #endregion DOWNLOAD FILE

            // Removes the handler in case the waiting state was not reached during the open, so it
            // cannot fire on a later, unrelated state change.
            StateMachineClientBusiness.Unsubscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByFileOpen);

            // The popup is closed with the Cancel state even here; ShareLinkApplied, raised
            // afterwards, is the signal that the apply succeeded.
            ClosePopup(PopupCloseStates.Cancel);
            ShareLinkApplied?.Invoke();
        }

        /// <summary>
        /// Gives the opened solution an active project: its default project is selected when
        /// present, otherwise a project is created and then selected when its ProjectCreatedMessage
        /// arrives.
        /// </summary>
        private void OnBusinessWaitingStateByFileOpen(BusinessWaitingForInputState state)
        {
            StateMachineClientBusiness.Unsubscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByFileOpen);
            Project project = SolutionGraph.GetDefaultProject();

            if(null != project)
            {
                StateMachineClientBusiness.SelectProject(project);
            }
            else
            {
                Messenger.Subscribe<ProjectCreatedMessage>(OnProjectCreatedMessage);
                new CreateProjectCommand().Execute(SolutionGraph.GetSolution());
            }
        }

        private bool OnCopyLinkToClipboardCanExecute()
        {
            // Enabled while either link exists, like the restriction settings command.
            return !string.IsNullOrEmpty(SharedLink) || !string.IsNullOrEmpty(CollaborativeLink);
        }

        private void OnCopyLinkToClipboardExecute()
        {
            // At most one link is non-null, so this copies whichever mode is active.
            _clipboard.SetData(ClipboardFormat.Text, SharedLink ?? CollaborativeLink);
        }

        /// <summary>
        /// Signing in or out changes IsLoggedIn, which the two activation commands and the apply
        /// command depend on; the copy and restriction commands do not read it.
        /// </summary>
        private void OnMallConnectionChanged()
        {
            OnPropertyChanged(nameof(IsLoggedIn));
            OnPropertyChanged(nameof(LoginPresenter));
            RefreshCommands();
        }

        /// <summary>
        /// Runs once: it unsubscribes itself before selecting the newly created project.
        /// </summary>
        private void OnProjectCreatedMessage(ProjectCreatedMessage message)
        {
            Messenger.Unsubscribe<ProjectCreatedMessage>(OnProjectCreatedMessage);
            StateMachineClientBusiness.SelectProject(message.Project);
        }

        private bool OnShowRestrictionSettingsCanExecute()
        {
            return !string.IsNullOrEmpty(SharedLink) || !string.IsNullOrEmpty(CollaborativeLink);
        }

        /// <summary>
        /// The current info is handed to the dialog; only on OK is the dialog's info stored, sent
        /// to the server with SharingModify and the derived properties refreshed.
        /// </summary>
        private void OnShowRestrictionSettingsExecute()
        {
            SharingRestrictionsViewModel viewModel = new SharingRestrictionsViewModel(_currentSharingInfo);
            PopupResult popupResult = PopupService?.ShowModal<Views.SharingRestrictionsPopup>(viewModel);

            if(popupResult == null || popupResult.ResultState != PopupCloseStates.Ok)
            {
                return;
            }

            _currentSharingInfo = viewModel.SharingInfo;
            ServerFileService.SharingModify(_currentSharingInfo);
            RefreshSharingInfos();
        }

        protected override void RefreshCommands()
        {
            base.RefreshCommands();
            ActivateSharingCommand?.RaiseCanExecuteChanged();
            ActivateCollaborativeWorkingCommand?.RaiseCanExecuteChanged();
            ApplySharingLinkCommand?.RaiseCanExecuteChanged();
            ShowRestrictionSettingsCommand?.RaiseCanExecuteChanged();
            CopyLinkToClipboardCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Every property raised here is derived from _currentSharingInfo, so all of them are
        /// raised after any change to it, followed by the command states.
        /// </summary>
        private void RefreshSharingInfos()
        {
            OnPropertyChanged("SharedLink");
            OnPropertyChanged("CollaborativeLink");
            OnPropertyChanged("CollaborativeIsActive");
            OnPropertyChanged("SharingIsActive");
            OnPropertyChanged("ActivateCollaborativeWorkingButtonText");
            OnPropertyChanged("ActivateSharingButtonText");
            RefreshCommands();
        }

        #endregion Methods
    }
}
