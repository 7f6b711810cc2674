/*
 * Lists recent projects from the app settings and opens the one chosen through OpenProjectCommand.
 * Local files are validated first, and cloud files need a mall sign-in. Before running the
 * file-open command, the execute handler subscribes to the business waiting-for-input state and
 * unsubscribes afterwards. When that state arrives, the handler selects the solution's default
 * project. If there is none, it creates one and selects it once ProjectCreatedMessage arrives. For
 * an active path ending in .tiacloud it also locks the solution on the server. Refresh rebuilds
 * the list from the settings.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.IO;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Program.Modules.Common;
using Cyravex.SelectionTool.Program.Modules.SolutionLoadSave;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart.ViewModels
{
    public class MyProjectsViewModel : ViewModelBase
    {
        /// <summary>
        /// A popup with this title and text will show when the user tries to open a cloud project without being signed in
        /// </summary>
        private const string CloudProjectNotConnectedTitle = "LoadSave.Open.CloudProjectNotConnected.Title";

        private const string CloudProjectNotConnectedText = "LoadSave.Open.CloudProjectNotConnected.Text";

        private readonly IAppComponent _appComponent;
        private readonly ICommercialService _commercialService;
        private readonly IAppSettings _appSettings;
        private readonly IMessenger _messenger;
        private readonly IPopupService _popupService;
        private readonly IServerFileService _serverFileService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly ITextProvider<string> _textProvider;

        private ObservableCollection<FileInfoViewModel> _projects = default!;

        public MyProjectsViewModel(IPopupService popupService)
        {
            // Every dependency except the popup service is resolved from ServiceLocator here.
            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            _stateMachineClientBusiness = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
            _messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            _appComponent = ServiceLocator.Current.GetInstance<IAppComponent>();
            _serverFileService = ServiceLocator.Current.GetInstance<IServerFileService>();
            _popupService = popupService;
            _commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
            _appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
            // The can-execute check always returns true; a null parameter is handled inside the
            // execute method instead.
            OpenProjectCommand = new DelegateCommand<FileInfoViewModel>(OnOpenProjectCommandExecute, project => true);
        }

        public DelegateCommand<FileInfoViewModel> OpenProjectCommand { get; set; }

        /// <summary>
        /// Created on first access. Refresh clears and refills this same instance rather than
        /// replacing it.
        /// </summary>
        public ObservableCollection<FileInfoViewModel> Projects => _projects ??= new ObservableCollection<FileInfoViewModel>();

        /// <summary>
        /// Handles the waiting-for-input state after a file open. It removes its own subscription
        /// first, so it acts only once per open.
        /// </summary>
        private void OnBusinessWaitingStateByFileOpen(BusinessWaitingForInputState state)
        {
            // Unsubscribe
            _stateMachineClientBusiness.Unsubscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByFileOpen);

            // If a project is already in the solution, select to it's platform and load If not, create one.
            Project project = _solutionGraph.GetDefaultProject();
            if (null != project)
            {
                _stateMachineClientBusiness.SelectProject(project);
            }
            else
            {
                // Subscribed before the create command runs so the handler is in place for the
                // message. OnProjectCreatedMessage then selects the new project and unsubscribes.
                _messenger.Subscribe<ProjectCreatedMessage>(OnProjectCreatedMessage);
                new CreateProjectCommand().Execute(_solutionGraph.GetSolution());
            }

            // Path.GetExtension includes the dot, and the comparison is case-sensitive, so only
            // paths ending exactly in .tiacloud lead to a lock.
            if (Path.GetExtension(_appComponent.FileProperties.ActivTiaFilePath) != ".tiacloud")
            {
                return;
            }

            Solution solution = _solutionGraph.GetSolution();
            // The lock request carries only the solution Id.
            _serverFileService.LockProjects(new[] { new ServerFile { Id = solution.Id } });
        }

        private void OnOpenProjectCommandExecute(FileInfoViewModel project)
        {
            if (null == project)
            {
                return;
            }

            project.IsSelected = true;
            FileOpenCommand fileOpenCommand;
            switch (project.Platform)
            {
                case FilePlatforms.Local:
                    TiaProjectValidator validator = new TiaProjectValidator(_appSettings, _textProvider!, _popupService);
                    // If the validator rejects the file, every recent entry is refreshed and the
                    // list is rebuilt, and nothing is opened.
                    bool success = validator.CanUseLocalFile(project.FileInfo);
                    if (!success)
                    {
                        _appSettings.RecentProjects!.ForEach(file => file.Refresh());
                        Refresh();
                        return;
                    }

                    fileOpenCommand = new FileOpenCommand(_popupService)
                    {
                        FilePath = project.FileInfo?.Path
                    };
                    break;
                case FilePlatforms.Cloud:
                    // Without a mall sign-in, a message popup built from the two text keys is
                    // shown and nothing is opened.
                    if (!_commercialService.IsSignedInToMall())
                    {
                        string popupTitle = _textProvider!.GetText(CloudProjectNotConnectedTitle);
                        string popupMessage = _textProvider!.GetText(CloudProjectNotConnectedText);
                        _popupService.ShowMessage(popupTitle, popupMessage, PopupButtons.Ok);
                        return;
                    }

                    fileOpenCommand = new CloudFileOpenCommand(_popupService)
                    {
                        ProjectName = project.Name,
                        ProjectId = project.FileInfo?.Id,
                        AddInRecentFiles = true
                    };
                    break;
                default:
                    // Any platform other than Local or Cloud throws here.
                    throw new ArgumentOutOfRangeException(nameof(project.Platform), project.Platform, $"Unsupported value of platform (Value: '{project.Platform}')");
            }

            // Both the subscription and the Unsubscribe below use ?.; the handler only takes part
            // if the state arrives between them. If it never fires, the trailing Unsubscribe
            // removes it.
            _stateMachineClientBusiness?.Subscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByFileOpen);
            fileOpenCommand.Execute(null);

            LoadTiaSolutionResult result = fileOpenCommand.LoadTiaSolutionResult;
            // A popup carried by the load result is shown only when the result is valid.
            if (result.IsValid)
            {
                PopupToShow? p = result.PopupToShow;
                if (null != p)
                {
                    _popupService.ShowMessage(p.Title, p.Description, p.PopupButtons, p.PopupIcon);
                }
            }

            _stateMachineClientBusiness?.Unsubscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByFileOpen);
        }

        private void OnProjectCreatedMessage(ProjectCreatedMessage message)
        {
            // Both checks throw before the unsubscription, so an invalid message leaves this
            // handler subscribed.
            ArgumentNullException.ThrowIfNull(message, nameof(message));
            if (null == message.Project)
            {
                throw new LoadSaveException("message has no project");
            }

            _messenger.Unsubscribe<ProjectCreatedMessage>(OnProjectCreatedMessage);

            _stateMachineClientBusiness!.SelectProject(message.Project);
        }

        public override void Refresh()
        {
            base.Refresh();
            Projects.Clear();
            // One view model per recent project, in the order the settings hold them.
            Projects.AddRange(_appSettings.RecentProjects.Select(project => new FileInfoViewModel(project, _textProvider!)));
            OpenProjectCommand?.RaiseCanExecuteChanged();
        }
    }
}
