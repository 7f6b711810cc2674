/*
 * Decides whether a pending update may install now by asking the user, with a limited number of
 * postpones per version kept in the app settings. ShowPostponeDialog skips the prompt when an
 * update was already postponed today, then asks PostponesLeft for the remaining count, which
 * resets it to five when the stored version is missing, unparsable or lower than the update's
 * Version. The message box runs on the UI thread, and declining calls DoPostpone, which records
 * today's date and spends one postpone. The three settings are the state shared between these
 * calls.
 */
using System;
using System.Windows;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.Shared;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
    /// <summary>
    /// Prompts the user if an installation should be postponed.
    /// </summary>
    public class PostponeUpdateService : IPostponeUpdateService
    {
        private readonly ITextProvider<string> _textProgram;
        private readonly Base.SelectionTool.Settings.IAppSettings _appSettings;
        
        /// <summary>
        /// Text ids, not display text: both are resolved through _textProgram, and the message is
        /// formatted with the number of postpones left.
        /// </summary>
        private const string PostponePromptTitle = "Settings.Updates.PostponeUpdate.Title";
        private const string PostponePromptMessage = "Settings.Updates.PostponeUpdate.Message";

        private const int PostponesPerTstVersion = 5;

        public PostponeUpdateService(
            ITextProvider<string> textProgram,
            Base.SelectionTool.Settings.IAppSettings appSettings)
        {
            _textProgram = textProgram;
            _appSettings = appSettings;
        }

        /// <summary>
        /// Shows the postpone dialog if necessary.
        /// </summary>
        /// <param name="updateInformation">The update information.</param>
        /// <returns><c>true</c> if the update can be performed imidiately. Otherwise <c>false</c>.</returns>
        public bool ShowPostponeDialog(UpdateInformation updateInformation)
        {
            // Returning false without a dialog means that once the user has postponed today, the
            // update is neither prompted for nor installed for the rest of the day.
            if (!ShouldShowPostponePrompt())
            {
                return false;
            }

            var postponesLeft = PostponesLeft(updateInformation);

            // With no postpones left only OK is offered, so the user can no longer choose Cancel.
            var dialogButtons = postponesLeft > 0 ? MessageBoxButton.OKCancel : MessageBoxButton.OK;
            
            // Dispatcher.Invoke runs the dialog on the application's UI thread, which owns
            // MainWindow, and blocks until the user answers.
            return Application.Current.Dispatcher.Invoke(() =>
            {
                var result = MessageBox.Show(
                    Application.Current.MainWindow,
                    StringFormatter.SimpleFormat(this._textProgram.GetText(PostponePromptMessage), postponesLeft),
                    this._textProgram.GetText(PostponePromptTitle),
                    dialogButtons,
                    MessageBoxImage.Information);
                
                // Any answer other than OK counts as a postpone.
                if(result != MessageBoxResult.OK)
                {
                    DoPostpone();
                    return false;
                }

                return true;
            });
        }

        /// <summary>
        /// Only the calendar dates are compared, so the time of day is ignored.
        /// </summary>
        internal bool ShouldShowPostponePrompt() => _appSettings.LastTimeTheUpdateGotPostponed.Date != DateTime.Now.Date;

        internal void DoPostpone()
        {
            _appSettings.LastTimeTheUpdateGotPostponed = DateTime.Now.Date;
            _appSettings.PostponesLeft -= 1;
        }

        internal int PostponesLeft(UpdateInformation updateInformation)
        {
            // Example: the stored value is "1.2" and updateInformation.Version is "1.3", so the
            // stored version is lower; the count resets to 5 and "1.3" is stored. If the stored
            // value is "1.3", the remaining count is returned unchanged.
            if (!System.Version.TryParse(updateInformation.Version, out var oldStoredVersion) ||
                !System.Version.TryParse(_appSettings.VersionNumberWhenLastTimePostponed, out var newUpdateVersion) ||
                newUpdateVersion < oldStoredVersion)
            {
                _appSettings.VersionNumberWhenLastTimePostponed = oldStoredVersion.ToString();
                _appSettings.PostponesLeft = PostponesPerTstVersion;
            }

            return _appSettings.PostponesLeft;
        }
    }
}
