/*
 * Opens a solution file. The path comes from a string parameter or from FilePath and must exist on
 * disk. It is then passed with the option flags to the command context, and the load result is
 * kept in LoadTiaSolutionResult. A missing file shows a localized error and resets the result to
 * Empty. ProjectValidationCallback learns whether the path passed the existence check.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using System;
using System.IO;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class FileOpenCommand : ApplicationCommand
    {
        private const string ProjectNotFoundTitle = "LoadSave.Open.ProjectNotFound.Title";
        private const string ProjectNotFoundText = "LoadSave.Open.ProjectNotFound.Text";

        /// <summary>
        /// Do not use this one in uses cases which depend on the command result => get an instance of the command instead!
        /// </summary>
        private readonly IPopupService _popupService;

        public FileOpenCommand( IPopupService popupService )
        {
            _popupService = popupService;
            // Both flags default to true; callers turn them off per instance before Execute.
            AddInRecentFiles = true;
            ApplyAsCurrentFile = true;
        }

        public bool AddInRecentFiles { get; set; }

        public bool ApplyAsCurrentFile { get; set; }

        public string FilePath { get; set; }

        /// <summary>
        /// ! Do not always called !
        /// </summary>
        public Action<bool> ProjectValidationCallback { get; set; }

        public bool WithoutMlfbConverter { get; set; }

        public override bool CanExecute( object parameter )
        {
            return CommandContext.OnFileOpenCanExecute();
        }

        public override void Execute( object parameter )
        {
            // A non-string parameter leaves FilePath as it was set beforehand.
            if ( parameter is string )
            {
                FilePath = parameter as string;
            }

            if ( !IsValidFilePath( FilePath ) )
            {
                // ShowMessage has already reset LoadTiaSolutionResult to Empty on this path.
                ProjectValidationCallback?.Invoke( false );
                return;
            }

            ProjectValidationCallback?.Invoke( true );

            LoadTiaSolutionResult = CommandContext.OnFileOpenExecute( FilePath, WithoutMlfbConverter, AddInRecentFiles, ApplyAsCurrentFile );
        }

        /// <summary>
        /// Keeps its previous value until Execute assigns it; after a failed path check it is
        /// Empty.
        /// </summary>
        public LoadTiaSolutionResult LoadTiaSolutionResult { get; private set; }

        private bool IsValidFilePath( string filePath )
        {
            // File.Exists returns false for a null or empty path, so those reach the error message
            // too.
            if ( File.Exists( filePath ) )
            {
                return true;
            }

            ShowMessage( ProjectNotFoundTitle, ProjectNotFoundText );
            return false;
        }

        /// <summary>
        /// Virtual so subclasses can add steps around the message; the ?. skips the popup when no
        /// popup service was given.
        /// </summary>
        protected virtual void ShowMessage( string titleId, string textId )
        {
            var title = TextProvider.GetText( titleId );
            var text = TextProvider.GetText( textId );

            this.LoadTiaSolutionResult = LoadTiaSolutionResult.Empty;
            _popupService?.ShowMessage( title, text, PopupButtons.Ok, PopupIcon.Error );
        }
    }
}
