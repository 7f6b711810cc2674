/*
 * Maps a project action and a target platform onto the load/save popup's own enums, shows that
 * popup modally and reports whether it finished or was cancelled. Process drives the flow: it
 * refreshes the shared master view model, converts both arguments, and builds a popup view model
 * that initialises the dialog. The popup is shown only when it has content and the
 * default-location rule does not skip it. Afterwards the master view model is reset on every path
 * that returns normally.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.LoadSave;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ValueObjects;
using Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ViewModels;
using Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave
{
    public class SolutionLoadSave : ILoadSave
    {
        private readonly IAppSettings _appSettings;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly ITextProvider<string> _textProvider;
        /// <summary>
        /// Created once in the constructor and shared by all Process calls, which refresh it before
        /// each run and reset it after.
        /// </summary>
        private readonly MasterViewModel _loadSaveViewModel;

        public SolutionLoadSave(IPopupService popupService, ITextProvider<string> textProvider, IAppSettings appSettings, IDialogService dialogService)
        {
            _popupService = popupService;
            _textProvider = textProvider;
            _appSettings = appSettings;
            _dialogService = dialogService;
            _loadSaveViewModel = new MasterViewModel(_dialogService, _popupService);
        }

        /// <summary>
        /// Translates the caller-facing action into the popup's action; any value other than Open,
        /// Save or SaveAs falls through to the exception below.
        /// </summary>
        private LoadSaveActions GetProjectAction(ProjectActions projectAction)
        {
            switch (projectAction)
            {
                case ProjectActions.Open:
                    return LoadSaveActions.Open;
                case ProjectActions.Save:
                    return LoadSaveActions.Save;
                case ProjectActions.SaveAs:
                    return LoadSaveActions.SaveAs;
            }

            throw new ArgumentOutOfRangeException(nameof(projectAction), projectAction, $"Invalid value of project action (VALUE: {projectAction})");
        }

        /// <summary>
        /// Returns null for UserSelection, which passes no platform to the popup and lets the
        /// default save location decide whether the popup is skipped.
        /// </summary>
        private FileTypes? GetTargetPlatform(TargetPlatform targetPlatform)
        {
            switch (targetPlatform)
            {
                case TargetPlatform.UserSelection: return null;
                case TargetPlatform.Cloud: return FileTypes.Cloud;
                case TargetPlatform.Local: return FileTypes.Local;
            }

            throw new ArgumentOutOfRangeException(nameof(targetPlatform), targetPlatform, $"Invalid value of target platform (VALUE: {targetPlatform})");
        }

        /// <summary>
        /// Executes Loadsave with given project action and target platform as parameters
        /// </summary>
        /// <param name="projectAction">project action. possible one of the following:
        /// - Open
        /// - Save
        /// - SaveAs
        /// </param>
        /// <param name="targetPlatform">platform choice for corresponding action.
        /// If no choice is needed pass None respectively.
        /// possible one of the following:
        /// - None
        /// - Cloud
        /// - Local
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">Invalid project action or target platform</exception>
        /// <returns>result</returns>
        public LoadSaveResult Process(Cyravex.Base.Prism.SelectionTool.LoadSave.ProjectActions projectAction, TargetPlatform targetPlatform)
        {
            _loadSaveViewModel.Refresh();
            // Stays Success unless the popup is shown and then closed or returns no result, so a
            // skipped popup also reports Success.
            var loadSaveResult = LoadSaveResult.Success;
            var action = GetProjectAction(projectAction);
            var platformChoice = GetTargetPlatform(targetPlatform);

            using (var popupVm = new LoadSavePopupViewModel(_textProvider, action))
            {
                //create LoadSave Popup
                var loadSaveModules = popupVm.InitLoadSaveDialog(action, platformChoice, _dialogService, _popupService);

                // Example: UserSelection gives a null platformChoice; with DefaultSaveLocation
                // equal to "FileTypes_Local" and action Save, the whole condition is false, no
                // popup appears and Success is returned. With Open, or with Cloud or Local given,
                // the popup is shown whenever LoadSaveContent is set.
                if (popupVm.LoadSaveContent != null && !(!platformChoice.HasValue && _appSettings.DefaultSaveLocation == "FileTypes_Local" && (action == LoadSaveActions.Save || action == LoadSaveActions.SaveAs)))
                {
                    popupVm.DefineModuleName(loadSaveModules);

                    var services = _popupService;
                    // A null popup service yields a null result, which the next check treats as
                    // Canceled.
                    var result = services?.ShowModal<LoadSavePopup>(popupVm);
                    if (result == null || result.ResultState == PopupCloseStates.Close)
                    {
                        loadSaveResult = LoadSaveResult.Canceled;
                    }
                }
            }

            // reset LoadSave State so UI elements are in their default mode
            _loadSaveViewModel.Reset();

            return loadSaveResult;
        }
    }
}
