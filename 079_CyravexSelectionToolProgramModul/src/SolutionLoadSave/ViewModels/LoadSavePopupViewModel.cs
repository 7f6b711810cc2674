/*
 * Drives the open, save, save-as and close popup around a ContentViewModel. InitLoadSaveDialog
 * must be called before the commands are used: it resolves the services and registers
 * LoadSaveCommand. It then either finishes a direct save or close at once, or builds the content
 * view model and subscribes to its events. Changes to the content's name, login state, selection
 * or project type re-evaluate the commands. Running LoadSaveCommand, or double-clicking a project,
 * branches on the action and the selected tab into opening, cloud save-as or local save-as, and
 * completed saves close the popup with the Restart state, while cancel and close use CancelButton.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.IO;
using Cyravex.Reflection;
using Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ValueObjects;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using Microsoft.Practices.Prism.Commands;
using ServiceLocator = Cyravex.ServiceLocation.ServiceLocator;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ViewModels
{
    public class LoadSavePopupViewModel : BasePopupViewModel
    {
        #region Construction
        /// <summary>
        /// Only the text provider is taken here, and every other service is resolved later in
        /// InitLoadSaveDialog. The identifier is the action's enum name, for example "SaveAs".
        /// </summary>
        public LoadSavePopupViewModel(ITextProvider<string> textProvider, LoadSaveActions loadSaveAction)
        {
            _textProvider = textProvider;

            Identifier = loadSaveAction.ToString();
        }

        public override string Identifier { get; }
        #endregion

        #region Properties
        /// <summary>
        /// Stays null until RegistCommands runs from InitLoadSaveDialog, which is why
        /// RefreshCommands raises it with a null-conditional call.
        /// </summary>
        public DelegateCommand LoadSaveCommand { get; set; }

        public ContentViewModel LoadSaveContent { get; private set; }

        public string ModuleName { get; set; }
        #endregion

        #region Methods
        protected override bool OnCancelCommandCanExecute() =>
            true;

        protected override void OnCancelCommandExecute() =>
            this.ClosePopup(PopupCloseStates.CancelButton);

        protected override bool OnCloseCommandCanExecute() =>
            true;

        protected override void OnCloseCommandExecute() =>
            this.ClosePopup(PopupCloseStates.CancelButton);

        protected override void RefreshCommands()
        {
            base.RefreshCommands();

            CloseCommand?.RaiseCanExecuteChanged();
            CancelCommand?.RaiseCanExecuteChanged();
            LoadSaveCommand?.RaiseCanExecuteChanged();
        }

        protected override void RegistCommands()
        {
            base.RegistCommands();

            LoadSaveCommand = new DelegateCommand(OnLoadSaveCommandExecute, OnLoadSaveCommandCanExecute);
        }

        /// <summary>
        /// Hands the close to FileCloseCommand with the active file path; unlike SaveProject it
        /// does not close the popup itself.
        /// </summary>
        private void CloseProject(string tiaFilePath)
        {
            var close = new FileCloseCommand();
            close.Execute(tiaFilePath);
        }

        /// <summary>
        /// Open and SaveAs map to localized header keys, Save and Close get an empty name, and any
        /// value outside the enum throws.
        /// </summary>
        public void DefineModuleName(LoadSaveActions loadSaveAction)
        {
            switch (loadSaveAction)
            {
                #region Open
                case LoadSaveActions.Open:
                    ModuleName = _textProvider.GetText(OpenAsDialogHeader);
                    break;
                #endregion

                #region Save
                case LoadSaveActions.Save:
                    // shouldn't be used
                    ModuleName = string.Empty;
                    break;
                #endregion

                #region SaveAs
                case LoadSaveActions.SaveAs:
                    ModuleName = _textProvider.GetText(SaveAsDialogHeader);
                    break;
                #endregion

                #region Close
                case LoadSaveActions.Close:
                    // shouldn't be used
                    ModuleName = string.Empty;
                    break;
                #endregion

                #region Default
                default:
                    throw new ArgumentOutOfRangeException($"Invalied value of project action (VALUE: {loadSaveAction})");
                #endregion
            }
        }

        /// <summary>
        /// Unsubscribes from the content before disposing it, so handlers here are no longer called
        /// by it. LoadSaveContent stays null when InitLoadSaveDialog returned early for a direct
        /// save or close.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (LoadSaveContent != null)
            {
                LoadSaveContent.PropertyChanged -= OnLoadSaveContentChanged;
                LoadSaveContent.ProjectOpening -= OnProjectOpening;
                LoadSaveContent.ProjectDoubleClicked -= OnProjectDoubleClicked;
                LoadSaveContent.Dispose();
            }
        }

        /// <summary>
        /// Maps the stored default-location string to a tab, for example "FileTypes_Cloud" gives
        /// Cloud; an unknown or empty setting falls back to Recent. Needs _appSettings, which
        /// InitLoadSaveDialog sets.
        /// </summary>
        private FileTypes GetFiletypeBySettings()
        {
            switch (_appSettings.DefaultSaveLocation)
            {
                case "FileTypes_Recent":
                    return FileTypes.Recent;
                case "FileTypes_Local":
                    return FileTypes.Local;
                case "FileTypes_Cloud":
                    return FileTypes.Cloud;

                default:
                    return FileTypes.Recent;
            }
        }

        /// <summary>
        /// Returns the action actually shown, which differs from the input only when Save is turned
        /// into SaveAs. For Save, an active file whose type matches is saved in place, unless it is
        /// a cloud file and the connection or sign-in check fails. In that case OK closes with
        /// Restart and Cancel falls back to SaveAs on the Local tab. A Save with no active file or
        /// a type mismatch also becomes SaveAs.
        /// </summary>
        public LoadSaveActions InitLoadSaveDialog(LoadSaveActions loadSaveAction, FileTypes? fileType, IDialogService dialogService, IPopupService popupService)
        {
            _dialogService = dialogService;
            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
            _appComponent = ServiceLocator.Current.GetInstance<IAppComponent>();
            _commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
            _popupService = popupService;

            // Registered before any early return, so LoadSaveCommand is non-null on every path out
            // of this method.
            RegistCommands();

            switch (loadSaveAction)
            {
                case LoadSaveActions.Save:

                    if (MatchTargetPlattform(fileType, _appComponent.FileProperties.ActivTiaFilePath))
                    {
                        // Check for an valid internet connection
                        var tiaFilePath = _appComponent.FileProperties.ActivTiaFilePath;
                        // Only the exact ".tiacloud" extension counts as a cloud file, because the
                        // string comparison is case-sensitive.
                        var fileTypeCheck = System.IO.Path.GetExtension(tiaFilePath) == ".tiacloud";
                        if (fileTypeCheck && !_commercialService.CheckInternetConnection())
                        {
                            var text = _textProvider.GetText(SaveAsLocaleInternetBrokenText);
                            var title = _textProvider.GetText(SaveAsLocaleInternetBrokenTitle);

                            var result = _popupService.ShowMessage(title, text, PopupButtons.OK_Cancel, PopupIcon.Information);
                            if (PopupCloseStates.OkButton == result.ResultState)
                            {
                                ClosePopup(PopupCloseStates.Restart);
                                return loadSaveAction;
                            }

                            // Cancel keeps the dialog but points it at the Local tab, and the case
                            // then continues into the SaveAs setup below.
                            fileType = FileTypes.Local;
                        }
                        else if (fileTypeCheck && !_commercialService.IsSignedInToMall())
                        {
                            var title = _textProvider.GetText(CloudStorageNotReachableTitle);
                            var text = _textProvider.GetText(CloudStorageNotReachableText);

                            var result = _popupService.ShowMessage(title, text, PopupButtons.OK_Cancel, PopupIcon.Warning);
                            if (PopupCloseStates.OkButton == result.ResultState)
                            {
                                ClosePopup(PopupCloseStates.Restart);
                                return loadSaveAction;
                            }

                            fileType = FileTypes.Local;
                        }
                        else
                        {
                            SaveProject(_appComponent.FileProperties.ActivTiaFilePath);
                            return loadSaveAction;
                        }
                    }

                    // Reached for a missing or mismatched active file and after a cancelled cloud
                    // check.
                    loadSaveAction = LoadSaveActions.SaveAs;
                    break;

                case LoadSaveActions.Close:

                    CloseProject(_appComponent.FileProperties.ActivTiaFilePath);
                    return loadSaveAction;

                case LoadSaveActions.Open:
                case LoadSaveActions.SaveAs:
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(loadSaveAction), loadSaveAction, null);
            }

            LoadSaveContent = new ContentViewModel(loadSaveAction, _dialogService, _popupService, fileType);
            LoadSaveContent.ShowInPortalView = false;

            LoadSaveContent.PropertyChanged += OnLoadSaveContentChanged;
            LoadSaveContent.ProjectOpening += OnProjectOpening;
            LoadSaveContent.ProjectDoubleClicked += OnProjectDoubleClicked;
            // Handlers are attached before Refresh, so any property change that Refresh raises
            // already reaches OnLoadSaveContentChanged.
            LoadSaveContent.Refresh();

            // The default tab from settings applies only when no type was requested, either for
            // Save with no open file or for SaveAs.
            if (!fileType.HasValue
                && (string.IsNullOrEmpty(_appComponent.FileProperties.ActivTiaFilePath)
                && loadSaveAction == LoadSaveActions.Save
                || loadSaveAction == LoadSaveActions.SaveAs)
            )
            {
                // The handlers are already attached, so a change notification from this assignment
                // is handled the same way as a tab switch by the user.
                LoadSaveContent.SelectedProjectType = GetFiletypeBySettings();
            }

            return loadSaveAction;
        }

        /// <summary>
        /// Decides whether an in-place save fits the requested type. No active file never matches,
        /// and no requested type matches any file. Otherwise the extension must agree: "a.tia"
        /// matches Local but not Cloud, "a.tiacloud" matches only Cloud, and other extensions never
        /// match.
        /// </summary>
        private bool MatchTargetPlattform(FileTypes? targetPlattform, string tiaFilePath)
        {
            if (string.IsNullOrEmpty(tiaFilePath)) { return false; }
            if (targetPlattform == null) { return true; }

            var fileType = System.IO.Path.GetExtension(tiaFilePath);

            switch (fileType)
            {
                case ".tia":
                    return targetPlattform == FileTypes.Local;

                case ".tiacloud":
                    return targetPlattform == FileTypes.Cloud;

                default:
                    return false;
            }
        }

        /// <summary>
        /// A missing content view model or an empty project name disables the command before the
        /// tab-specific checks run.
        /// </summary>
        private bool OnLoadSaveCommandCanExecute()
        {
            if (string.IsNullOrEmpty(LoadSaveContent?.ProjectName)) { return false; }

            // Nicht in Cloud speichern wenn nicht eingeloggt
            if (FileTypes.Cloud == LoadSaveContent.SelectedProjectType
                && LoadSaveContent.IsCloudLogout)
                return false;

            // Nicht kein Projekt zum öffnen ausgewählt
            if (FileTypes.Local == LoadSaveContent.SelectedProjectType
                && LoadSaveActions.Open == LoadSaveContent.LoadSaveAction
                && null == LoadSaveContent.SelectedFileItem)
                return false;

            return true;
        }

        /// <summary>
        /// Save and Close are completed in InitLoadSaveDialog, so the command does nothing for them
        /// here.
        /// </summary>
        private void OnLoadSaveCommandExecute()
        {
            switch (LoadSaveContent.LoadSaveAction)
            {
                case LoadSaveActions.Open:
                    OpenProject();
                    break;

                case LoadSaveActions.SaveAs:
                    SaveAsProject();
                    break;

                case LoadSaveActions.Save:
                case LoadSaveActions.Close:
                    break;

                default:
                    throw new ArgumentOutOfRangeException(
                        $"Invalied value of project action (VALUE: {LoadSaveContent.LoadSaveAction})");
            }
        }

        /// <summary>
        /// Only SaveAs switching to the Local tab does more than refresh the commands. It starts a
        /// local save at once and passes the current solution name as the suggested file name.
        /// </summary>
        private void OnLoadSaveContentChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(LoadSaveContent.ProjectName):
                case nameof(LoadSaveContent.IsCloudLogout):
                case nameof(LoadSaveContent.SelectedFileItem):
                    RefreshCommands();
                    break;

                case nameof(LoadSaveContent.SelectedProjectType):
                    // Namen bei wechsel vom dateisystem übernehmen
                    if (FileTypes.Local == LoadSaveContent.SelectedProjectType
                        && LoadSaveActions.SaveAs == LoadSaveContent.LoadSaveAction)
                    {
                        var solution = _solutionGraph.GetSolution();

                        SaveAsProject(solution?.Name);
                    }
                    RefreshCommands();
                    break;
            }
        }

        /// <summary>
        /// Reuses the command's guard, so a double-click does exactly what the button would do when
        /// it is enabled.
        /// </summary>
        private void OnProjectDoubleClicked(object sender, EventArgs e)
        {
            if (OnLoadSaveCommandCanExecute())
            {
                OnLoadSaveCommandExecute();
            }
        }

        /// <summary>
        /// Raised by the content while it opens a project; the popup closes with Restart instead of
        /// CancelButton.
        /// </summary>
        private void OnProjectOpening()
        {
            this.ClosePopup(PopupCloseStates.Restart);
        }

        /// <summary>
        /// Folders, locked projects and an empty selection are ignored; the open itself is handed
        /// to the content's OpenProjectCommand.
        /// </summary>
        private void OpenProject()
        {
            var selectedFileItem = LoadSaveContent.SelectedFileItem;
            if (selectedFileItem == null
                || !selectedFileItem.IsProject
                || selectedFileItem.IsLocked) return;

            LoadSaveContent.OpenProjectCommand.Execute(selectedFileItem);
        }

        /// <summary>
        /// Asks before overwriting in two cases: the selected item is a project with the same name,
        /// or the cloud list holds this solution's Id under the same name. Either answer ends the
        /// method there, and only Yes saves. If the solution's Id is listed under a different name,
        /// the solution gets a fresh business key and the new name, so it no longer shares the Id
        /// of that listed project.
        /// </summary>
        private void SaveAsCloudProject()
        {
            if (LoadSaveContent.SelectedFileItem != null
                && LoadSaveContent.SelectedFileItem.Name == LoadSaveContent.ProjectName
                && LoadSaveContent.SelectedFileItem.IsProject)
            {
                if (_dialogService.ShowMessageBox(this, string.Format(_textProvider.GetText(ConfirmOverrideText), LoadSaveContent.ProjectName),
                        _textProvider.GetText(ConfirmOverrideHeader),
                        MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    SaveAsCloudProjectExecute();
                }

                return;
            }

            // wenn der Dateiname schon in der CloudView existiert
            var solution = _solutionGraph.GetSolution();
            var findSameProjectName = LoadSaveContent.CloudProjects.FirstOrDefault(item => item.ProjectId == solution.Id);
            if (findSameProjectName != null
                && findSameProjectName.Name == LoadSaveContent.ProjectName)
            {
                if (_dialogService.ShowMessageBox(this, string.Format(_textProvider.GetText(ConfirmOverrideText), LoadSaveContent.ProjectName),
                        _textProvider.GetText(ConfirmOverrideHeader),
                        MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    SaveAsCloudProjectExecute();
                }

                return;
            }

            if (findSameProjectName != null)
            {
                // Notifications are switched off only for the key change and rename and are
                // switched back on right after.
                solution.NotificationEnabled = false;

                _solutionGraph.ChangeBusinessId(solution, KeyGenerator.GenerateKey());

                solution.Name = LoadSaveContent.ProjectName;
                solution.NotificationEnabled = true;
            }

            // pruefen auf ungueltige Dateinamen
            if (!PathHelper.IsValidFileName(LoadSaveContent.ProjectName))
            {
                _dialogService.ShowMessageBox(this,
                    string.Format(_textProvider.GetText(SaveAsInvalidNameText), LoadSaveContent.ProjectName),
                    _textProvider.GetText(SaveAsInvalidNameTitle),
                    MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            SaveAsCloudProjectExecute();
        }

        /// <summary>
        /// The cloud save goes through a temp file named after the project, for example "Plant"
        /// gives "&lt;temp&gt;Plant.tiacloud". GetTempPath ends with a separator, so plain
        /// concatenation forms the path.
        /// </summary>
        private void SaveAsCloudProjectExecute()
        {
            var filePath = $"{System.IO.Path.GetTempPath()}{LoadSaveContent.ProjectName}.tiacloud";
            var command = new FileSaveAsCommand();

            command.Execute(filePath);

            this.ClosePopup(PopupCloseStates.Restart);
        }

        /// <summary>
        /// Saves over the selected item's path when there is one; otherwise a save dialog asks for
        /// a path. When the settings' default tab is not Local, the work is posted at
        /// ApplicationIdle priority to the current dispatcher instead of running inline.
        /// </summary>
        private void SaveAsLocalFile(string projectName)
        {
            string filePath = LoadSaveContent.SelectedFileItem?.FilePath;

            void SaveAsLocalFileFinally()
            {
                if (filePath == null)
                {
                    // The newest recent project of type "tia" seeds the dialog's start location;
                    // with no recent projects it is an empty string.
                    var lastFile = _appSettings.GetRecentProjects("tia").FirstOrDefault()?.Path ?? string.Empty;

                    var saveFileDialog = _dialogService?.CreateSaveFileDialog("tia", _textProvider.GetText("AppComponent.TiaFile"), lastFile, projectName);
                    // Cancelling the dialog returns before any save, so the popup stays open.
                    if (saveFileDialog?.ShowDialog() != DialogResult.OK) { return; }

                    filePath = saveFileDialog.FileName;

                    // Check if chosen file path solution is in Exe Folder
                    string exeFolder = AssemblyHelper.GetEntryAssemblyFolder();
                    // This is a substring test, and a path inside the program folder is still
                    // saved; the message only informs the user.
                    if (filePath.Contains(exeFolder))
                    {
                        var outsideExeTitle = _textProvider.GetText("Save.LocalFile.ExecutableFolder.Title");
                        var outsideExeText = _textProvider.GetText("Save.LocalFile.ExecutableFolder.Text");

                        _popupService.ShowMessage(outsideExeTitle, outsideExeText, PopupButtons.OK, PopupIcon.Information);
                    }
                }

                var saveAsCommand = new FileSaveAsCommand();
                saveAsCommand.Execute(filePath);

                this.ClosePopup(PopupCloseStates.Restart);
            }

            if (FileTypes.Local == GetFiletypeBySettings())
            {
                SaveAsLocalFileFinally();
            }
            else
            {
                //---- Execute the event asynchronously.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                    (Action)delegate
                    {
                        SaveAsLocalFileFinally();
                    });
            }
        }

        /// <summary>
        /// Chooses the save route from the selected tab. On Recent the selected item decides: a
        /// cloud item goes to the cloud route, and anything else, including no selection, goes to
        /// the local route. projectName reaches only the local route, where it is the dialog's
        /// suggested name.
        /// </summary>
        private void SaveAsProject(string projectName = null)
        {
            if (LoadSaveContent == null) { return; }

            switch (LoadSaveContent.SelectedProjectType)
            {
                case FileTypes.Cloud:

                    // Auf gültigen Name prüfen
                    if (string.IsNullOrEmpty(LoadSaveContent.ProjectName)) { return; }

                    SaveAsCloudProject();

                    break;

                case FileTypes.Local:

                    SaveAsLocalFile(projectName);

                    break;

                case FileTypes.Recent:

                    if (LoadSaveContent.SelectedFileItem?.IsCloudProject == true)
                    {
                        // Auf gültigen Name prüfen
                        if (string.IsNullOrEmpty(LoadSaveContent.ProjectName)) { return; }

                        SaveAsCloudProject();
                    }
                    else
                    {
                        SaveAsLocalFile(projectName);
                    }

                    break;
                default:

                    throw new ArgumentOutOfRangeException(
                        $"project type has invalid value (VALUE: {LoadSaveContent.SelectedProjectType})");
            }
        }

        /// <summary>
        /// Saves in place to the active path and closes with Restart; it is called only from the
        /// Save branch of InitLoadSaveDialog.
        /// </summary>
        private void SaveProject(string tiaFilePath)
        {
            var close = new FileSaveCommand();
            close.Execute(tiaFilePath);

            this.ClosePopup(PopupCloseStates.Restart);
        }
        #endregion

        #region Fields
        //--- Save As Local
        private const string SaveAsDialogHeader = "LoadSave.Dialog.Header.SaveAsProject";
        private const string SaveAsLocaleInternetBrokenTitle = "LoadSave.Dialog.SaveLocal.InternetBroken.Title";
        private const string SaveAsLocaleInternetBrokenText = "LoadSave.Dialog.SaveLocal.InternetBroken.Text";
        //--- Save As Local

        //--- Open As Local
        private const string OpenAsDialogHeader = "LoadSave.Dialog.Header.OpenProject";
        //--- Open As Local

        //--- Save As Cloud
        private const string ConfirmOverrideText = "LoadSave.Confirm.Override.Text";
        private const string ConfirmOverrideHeader = "LoadSave.Confirm.Override.Header";
        private const string SaveAsInvalidNameTitle = "LoadSave.SaveLocal.InvalidName.Title";
        private const string SaveAsInvalidNameText = "LoadSave.SaveLocal.InvalidName.Text";
        //--- Save As Cloud

        //--- Cloud Storage Exception
        public const string CloudStorageNotReachableTitle = "LoadSave.Cloud.StorageNotReachable.Title";
        public const string CloudStorageNotReachableText = "LoadSave.Cloud.StorageNotReachable.Text";
        //--- Cloud Storage Exception

        private readonly ITextProvider<string> _textProvider;
        /// <summary>
        /// Resolved in InitLoadSaveDialog and null before that call; the settings lookup, cloud
        /// checks and save paths all depend on them.
        /// </summary>
        private IAppComponent _appComponent;
        private IAppSettings _appSettings;
        private ICommercialService _commercialService;
        private IDialogService _dialogService;
        private IPopupService _popupService;
        private ISolutionGraph _solutionGraph;
        #endregion
    }
}
