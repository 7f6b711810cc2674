/*
 * Checks whether a project file can be opened locally, returning false for non-local platforms,
 * unauthorized access or missing files. For the last two it can show a warning popup with
 * localized text naming the file path. When that popup returns the OK result, the file is removed
 * from the recent files list.
 */
using System;
using Cyravex;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.IO;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using FileInfo = Cyravex.IO.FileInfo;

namespace Cyravex.SelectionTool.Program.Modules.Common
{
	internal class TiaProjectValidator
	{
		private const string ProjectUnauthorizedAccessTitle = "LoadSave.Open.UnauthorizedAccess.Title";
		private const string ProjectUnauthorizedAccessText = "LoadSave.Open.UnauthorizedAccess.Text";
		private const string ProjectNotFoundTitle = "LoadSave.Open.ProjectNotFound2.Title";
		private const string ProjectNotFoundText = "LoadSave.Open.ProjectNotFound2.Text";

		private readonly IAppSettings _appSettings;
		private readonly IPopupService _popupService;
		private readonly ITextProvider<string> _textProvider;

		public TiaProjectValidator(IAppSettings appSettings, ITextProvider<string> textProvider,
			IPopupService popupService)
		{
			ArgumentNullException.ThrowIfNull(appSettings, nameof(appSettings));
			ArgumentNullException.ThrowIfNull(textProvider, nameof(textProvider));
			ArgumentNullException.ThrowIfNull(popupService, nameof(popupService));

			_appSettings = appSettings;
			_textProvider = textProvider;
			_popupService = popupService;
		}

		/// <summary>
		/// manageRecentFiles only controls the popups; with false the method still returns false
		/// for inaccessible or missing files, but silently. Access state is checked before
		/// existence, so an unauthorized file gets the access message, not the not-found one.
		/// </summary>
		public bool CanUseLocalFile(FileInfo project, bool manageRecentFiles = true)
		{
			if(project.Platform != Cyravex.IO.FilePlatforms.Local)
				return false;

			if(FileStates.UnauthorizedAccess == project.State)
			{
				if(manageRecentFiles)
					ShowProjectUnauthorizedAccess(project);

				return false;
			}

			if(!project.Exists)
			{
				if(manageRecentFiles)
					ShowProjectNotFound(project);

				return false;
			}

			return true;
		}

		private void ShowProjectNotFound(FileInfo project)
		{
			// Title and message come from resource keys looked up in the text provider, and the
			// message is then used as a format string with the project path as its first argument.
			var title = _textProvider.GetText(ProjectNotFoundTitle);
			var message = _textProvider.GetText(ProjectNotFoundText);
			message = string.Format(message,project.Path);

			var result = _popupService.ShowMessage(title, message, PopupButtons.YesNo, PopupIcon.Warning);
			if(PopupCloseStates.OKButton == result.ResultState)
			{
				_appSettings.RemoveRecentFile(project);
			}
		}

		private void ShowProjectUnauthorizedAccess(FileInfo project)
		{
			var title = _textProvider.GetText(ProjectUnauthorizedAccessTitle);
			var message = _textProvider.GetText(ProjectUnauthorizedAccessText);
			message = string.Format(message, project.Path);

			// Same flow as ShowProjectNotFound, only with the access texts.
			var result = _popupService.ShowMessage(title, message, PopupButtons.YesNo, PopupIcon.Warning);
			if(PopupCloseStates.OKButton == result.ResultState)
			{
				_appSettings.RemoveRecentFile(project);
			}
		}
	}
}
