/*
 * Loads, saves, copies and deletes editions on disk, and switches the active edition, showing
 * every confirmation and error to the user through the dialog service with texts fetched by key
 * from the text provider. Failures are logged and reported in a message box rather than thrown,
 * except for an empty edition name, which raises EditionException. CopyEdition chains GetEdition,
 * directory creation and SaveEdition. DeleteEdition can call SetActualEdition, which may end the
 * run through TerminationService with the chosen edition as a start argument. The active edition
 * name lives in _appSettings, inherited from the base class.
 */
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Locale;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Logging;
using Cyravex.Text;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Cyravex.Windows.ApplicationTermination;

namespace Cyravex.SelectionTool.Platform
{
    public class EditionsService : BaseEditionsService
    {
        private readonly IDialogService _dialogService;
        private readonly ITextProvider<string> _textProvider;

        public EditionsService(
            IAppSettings appSettings,
            ITextProvider<string> textProvider,
            IDialogService dialogService,
            ILocaleAppComponent localeAppComponent,
            IEditionsCache editionsCache)
            : base(appSettings, localeAppComponent, editionsCache)
        {
            _textProvider = textProvider;
            _dialogService = dialogService;
        }

        /// <summary>
        /// When ask is true the user must answer Yes to a Yes/No question; when ask is false the
        /// result stays at its initial Yes and the folder is deleted without any prompt.
        /// </summary>
        public override void DeleteEdition(string editionName, bool ask)
        {
            if (string.IsNullOrEmpty(editionName))
            {
                throw new EditionException("EditionName is null");
            }

            var dialogResult = MessageBoxResult.Yes;
            if (ask)
            {
                var titleText = _textProvider.GetText("Editions.Delete.Message");
                var message = string.Format(titleText, editionName);
                var caption = _textProvider.GetText("Editions.Delete.Title");
                dialogResult = _dialogService.ShowMessageBox(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

            if (MessageBoxResult.Yes != dialogResult)
            {
                return;
            }

            // The whole edition folder is deleted recursively. A failure is logged and shown with
            // the exception message after a blank line, and is not rethrown.
            try
            {
                Directory.Delete(EditionHelper.GetEditionDirectoryPath(editionName), true);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex);

                var text = _textProvider.GetText("Editions.DeleteError.Message");
                var remark = _textProvider.GetText("Editions.DeleteError.Title");
                var errorText = string.Format(text, editionName) + Environment.NewLine + Environment.NewLine + ex.Message;
                _dialogService.ShowMessageBox(errorText, remark, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Test if actual edition is deleted
            if (ask && !string.IsNullOrEmpty(editionName) && _appSettings.ActualEdition == editionName)
            {
                // This check is also reached after a failed delete, because the catch does not
                // return. With ask false the active edition is never reset here. An empty name
                // with ActualEditionDeleted shows an info box and then restarts with no edition.
                SetActualEdition("", ChangeEditionReason.ActualEditionDeleted);
            }
        }

        /// <summary>
        /// A load failure does not throw. It shows an error box and returns a placeholder carrying
        /// only the name and IsLoadError = true, so callers such as CopyEdition must check that
        /// flag.
        /// </summary>
        public override Edition GetEdition(string editionName)
        {
            if (string.IsNullOrEmpty(editionName))
            {
                throw new EditionException("EditionName is null");
            }

            Edition edition;

            try
            {
                var editionFilePath = EditionHelper.GetEditionFilePath(editionName);
                edition = EditionHelper.LoadEditionFromFile(editionFilePath, false);
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex);

                var text = _textProvider.GetText("Editions.LoadError.Message");
                var remark = _textProvider.GetText("Editions.LoadError.Title");
                var errorText = string.Format(text, editionName) + Environment.NewLine + Environment.NewLine + ex.Message;
                _dialogService.ShowMessageBox(errorText, remark, MessageBoxButton.OK, MessageBoxImage.Error);

                return new Edition
                {
                    Name = editionName,
                    IsLoadError = true
                };
            }

            // Only an edition loaded from file goes through these two base class steps, in this
            // order; the error placeholder skips them.
            edition = AddMissingMlfbs(edition);
            edition = AddMissingDeviceTypes(edition);
            return edition;
        }

        /// <summary>
        /// GetEdition has already shown any load error, so this returns silently in that case. The
        /// loaded object is renamed in memory before its folders are created.
        /// </summary>
        public override void CopyEdition(string editionName)
        {
            var edition = GetEdition(editionName);
            if (edition.IsLoadError)
            {
                return;
            }

            var copyEditionName = GetCopyEditionName(editionName);
            edition.Name = copyEditionName;
            if (!EditionHelper.CreateMainEditionDirectoryAndEditionDirectory(copyEditionName, _dialogService))
            {
                return;
            }

            // Passing the source name as oldName makes SaveEdition see two different folders and
            // copy the source's other files into the new folder.
            SaveEdition(edition, editionName);
        }

        /// <summary>
        /// Writes the edition file first. If oldName maps to a different folder than edition.Name,
        /// every other file in the old folder is copied into the new one, overwriting files with
        /// the same name, and the old folder is left in place. Errors from either step are shown in
        /// a message box, not thrown.
        /// </summary>
        public override void SaveEdition(Edition edition, string oldName)
        {
            if (string.IsNullOrEmpty(edition.Name))
            {
                throw new EditionException("EditionName is null");
            }

            try
            {
                EditionHelper.SaveEditionInFile(edition);

                // Test if folder name was changed
                var oldFolder = EditionHelper.GetEditionDirectoryPath(oldName);
                var newFolder = EditionHelper.GetEditionDirectoryPath(edition.Name);
                if (oldFolder != newFolder)
                {
                    var sourceEditionFile = EditionHelper.GetEditionFilePath(oldName);
                    // The old edition file is excluded because the new one has just been written
                    // under the new name.
                    var oldFiles = Directory.GetFiles(oldFolder).Where(file => file != sourceEditionFile);
                    foreach (var file in oldFiles)
                    {
                        var fileInfo = new FileInfo(file);
                        var newFile = Path.Combine(newFolder, fileInfo.Name);
                        if (file != newFile)
                        {
                            System.IO.File.Copy(file, newFile, true);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GLog.Error(this, exception);

                var text = _textProvider.GetText("Editions.SaveError.Message");
                var remark = _textProvider.GetText("Editions.SaveError.Title");
                var errorText = string.Format(text, edition.Name) + Environment.NewLine + Environment.NewLine + exception.Message;
                _dialogService.ShowMessageBox(errorText, remark, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Every reason except ActualEditionLoadError, and EditionSwitched when answered No, ends in a restart with the
        /// edition passed as a start argument.
        /// </summary>
        public override void SetActualEdition(string editionName, ChangeEditionReason changeEditionReason)
        {
            string message;
            var caption = _textProvider.GetText("Editions.NewStart.Title");
            // Only the ActualEditionLoadError case and a No answer to the EditionSwitched question
            // set this to false.
            var restart = true;
            switch (changeEditionReason)
            {
                case ChangeEditionReason.ActualEditionChanged:
                    message = _textProvider.GetText("Editions.NewStart.Message.Info.Changed");
                    _dialogService.ShowMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                
                case ChangeEditionReason.ActualEditionDeleted:
                    message = _textProvider.GetText("Editions.NewStart.Message.Info.Deleted");
                    _dialogService.ShowMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
                    break;

                // ActualEditionLoadError clears the active edition and does not restart, so the app carries on
                // with no edition.
                case ChangeEditionReason.ActualEditionLoadError:
                    message = _textProvider.GetText("Editions.NewStart.Message.Info.LoadError");
                    _dialogService.ShowMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
                    _appSettings.ActualEdition = "";
                    restart = false;
                    break;

                case ChangeEditionReason.EditionSwitched:
                    // An empty name selects the without-edition question; otherwise the name is
                    // formatted into the question text.
                    message = editionName == "" ? _textProvider.GetText("Editions.NewStart.Message.Question.WithoutEdition") : string.Format(_textProvider.GetText("Editions.NewStart.Message.Question"), editionName);
                    restart = _dialogService.ShowMessageBox(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                    break;

                default:
                    // An unknown reason throws before any dialog or restart.
                    throw new EditionException("unknown NewStartReason");
            }

            if (!restart)
            {
                return;
            }

            // For the deleted case editionName is empty, so the start argument is built from an
            // empty name.
            var arg = EditionHelper.GetEditionStartArg(editionName);
            var closeParameters = new CloseParameters(true, new[] { arg});
            TerminationService.Close(closeParameters);
        }
    }
}
