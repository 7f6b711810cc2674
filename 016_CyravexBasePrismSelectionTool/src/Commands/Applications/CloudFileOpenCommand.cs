/*
 * Opens a project stored on a server by downloading the file named by ProjectId into a temp folder
 * and handing that local path to the inherited file-open logic. A waiting popup runs during the
 * download. Each failure status goes through ShowMessage, which stops the popup, reports false to
 * the validation callback and shows a localized error. ProjectName and ProjectId must both be set
 * before Execute, otherwise it returns at once.
 */
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Windows.Prism.Popup;
using System;
using System.IO;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    /// <summary>
    /// Open project from the cloud
    /// </summary>
    public class CloudFileOpenCommand : FileOpenCommand
    {
        /// <summary>
        /// These are text ids resolved through TextProvider, not display text.
        /// </summary>
        private const string DownloadProjectTitle = "LoadSave.Cloud.Download.Title";
        private const string DownloadProjectText = "LoadSave.Cloud.Download.Text";
        private const string OpenProjectLockedTitle = "LoadSave.Cloud.OpenError.Locked.Title";
        private const string OpenProjectLockedText = "LoadSave.Cloud.OpenError.Locked.Text";
        private const string OpenProjectNotFoundTitle = "LoadSave.Cloud.OpenError.NotFound.Title";
        private const string OpenProjectNotFoundText = "LoadSave.Cloud.OpenError.NotFound.Text";
        private const string OpenProjectUnknownTitle = "LoadSave.Cloud.OpenError.Unknown.Title";
        private const string OpenProjectUnknownText = "LoadSave.Cloud.OpenError.Unknown.Text";
        private const string OpenProjectInvalidVersionTitle = "LoadSave.Cloud.OpenError.InvalidVersion.Title";
        private const string OpenProjectInvalidVersionText = "LoadSave.Cloud.OpenError.InvalidVersion.Text";

        /// <summary>
        /// Subfolder of the system temp path; the trailing backslash makes the combined path end
        /// with a separator.
        /// </summary>
        private const string CloudTempFolder = @"TiaSelectionProjects\";

        private IInfoWaitingPopUpService _infoWaitingPopup;
        private IServerFileService _serverFileService;

        protected IInfoWaitingPopUpService InfoWaitingPopup
        {
            get { return _infoWaitingPopup ?? (_infoWaitingPopup = ServiceLocator.GetInstance<IInfoWaitingPopUpService>()); }
        }

        public string ProjectId { get; set; }

        public string ProjectName { get; set; }

        protected IServerFileService ServerFileService
        {
            get { return _serverFileService ?? (_serverFileService = ServiceLocator.GetInstance<IServerFileService>()); }
        }

        /// <summary>
        /// The popup service is handed to FileOpenCommand, which uses it to show the error
        /// messages.
        /// </summary>
        public CloudFileOpenCommand( IPopupService popupService ) : base( popupService )
        {
        }

        public override void Execute( object parameter )
        {
            // When either value is missing, no popup starts and the validation callback is not
            // invoked.
            if ( string.IsNullOrEmpty( ProjectName ) )
            {
                return;
            }

            if ( string.IsNullOrEmpty( ProjectId ) )
            {
                return;
            }

            var downloadProjectTitle = TextProvider.GetText( DownloadProjectTitle );
            // ProjectName fills the {0} placeholder of the localized download text.
            var downloadProjectText = string.Format( TextProvider.GetText( DownloadProjectText ), ProjectName );
            InfoWaitingPopup.StartWaitingPopUp( downloadProjectTitle, downloadProjectText );

            // The server file is disposed at the end of this block, after its content has been
            // copied.
            using ( var serverFile = ServerFileService.Open( new ServerFile( ProjectId ) ) )
            {
                // A null result is reported as an unknown error.
                if ( serverFile == null )
                {
                    ShowMessage( OpenProjectUnknownTitle, OpenProjectUnknownText );
                    return;
                }

                // Any status not listed here falls through to the download.
                switch ( serverFile.Status )
                {
                    case FileStatus.Locked:
                        ShowMessage( OpenProjectLockedTitle, OpenProjectLockedText );
                        return;

                    case FileStatus.NotFound:
                        ShowMessage( OpenProjectNotFoundTitle, OpenProjectNotFoundText );
                        return;

                    case FileStatus.InvalidVersion:
                        ShowMessage( OpenProjectInvalidVersionTitle, OpenProjectInvalidVersionText );
                        return;
                }

                // The file is named after the last part of ProjectName, so it stays in the temp folder,
                // and two projects with the same name overwrite each other there.
                var tempFile = Path.Combine( GetTemporaryCloudRootPath(), $"{Path.GetFileName( ProjectName )}.tiacloud" );

                // FileMode.Create truncates an existing file of the same name.
                using ( var outStream = new FileStream( tempFile, FileMode.Create, FileAccess.Write ) )
                {
                    serverFile.Content.CopyTo( outStream );
                }

                // Setting FilePath lets base.Execute open the downloaded file; base.Execute
                // replaces it only when parameter is a string.
                FilePath = tempFile;
            }

            // The field is filled by now, because StartWaitingPopUp was called through the
            // InfoWaitingPopup getter.
            _infoWaitingPopup.StopWaitingPopUp();

            // base.Execute checks that the file exists and invokes the validation callback again,
            // with true when the check passes.
            base.Execute( parameter );
        }

        /// <summary>
        /// Returns the temp subfolder and creates it if it does not exist yet; being static, it
        /// needs no command instance.
        /// </summary>
        public static string GetTemporaryCloudRootPath()
        {
            var tempPath= Path.Combine( Path.GetTempPath(), CloudTempFolder );
            if ( !Directory.Exists( tempPath ) )
            {
                Directory.CreateDirectory( tempPath );
            }
            return tempPath;
        }

        /// <summary>
        /// Adds stopping the waiting popup and reporting false to the base message; the base then
        /// resets LoadTiaSolutionResult to Empty and shows the error popup.
        /// </summary>
        protected override void ShowMessage( string titleId, string textId )
        {
            _infoWaitingPopup.StopWaitingPopUp();
            ProjectValidationCallback?.Invoke( false );
            base.ShowMessage( titleId, textId );
        }
    }
}
