using static Cyravex.TstCloud.Business.Web.Models.Enums;
using Cyravex.TstCloud.Business.Web.Models;
#region Using directives


using Cyravex.Base.Services;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Platform.CloudNotification.Models;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

#endregion

namespace Cyravex.SelectionTool.Platform.CloudNotification.ViewModels
{
	/// <summary>
	///  This Class serves as the ViewModel for the <see cref="ProjectReleaseRequest"/>.
	/// </summary>
	public class ProjectReleaseViewModel : BasePopupViewModel
	{
		private string _requestText;					// Stores the text shown to the user
		private ICloudNotificationService _cloudNotificationService;	// Service that provides project notification communication 
		private IServerFileService _serverFileService;
		private ITextProvider<string> _textProvider;		// Helper service for multi language suport
		private readonly CloudProjectPush _push;			// Projectpush for the hub


		//  <inheritdoc cref="ProjectReleaseViewModel" />
		public ProjectReleaseViewModel(CloudProjectPush push)
		{
			_push = push;
			// Runs in the constructor, so RequestText is already set when the view binds.
			ProcessNotificationInformations();
		}

		/// <summary>
		/// Gets and syncs for communication.
		/// </summary>
		public ICloudNotificationService CloudNotificationService => _cloudNotificationService ??= ServiceLocator.Current.GetInstance<ICloudNotificationService>();

		/// <summary>
		/// Gets or sets the text to be shown to the user.
		/// </summary>
		public string RequestText
		{
			get => _requestText;
			set
			{
				_requestText = value;
				RaisePropertyChanged(nameof(RequestText));
			}
		}

		/// <summary>
		/// Gets and syncs the Server File service for convenient project access.
		/// </summary>
		public IServerFileService ServerFileService => _serverFileService ??= ServiceLocator.Current.GetInstance<IServerFileService>();

		/// <summary>
		/// Gets and syncs the text provider for multi language support.
		/// </summary>
		public ITextProvider<string> TextProvider => _textProvider ??= ServiceLocator.Current.GetInstance<ITextProvider<string>>();

		/// <summary>
		/// Gets the view state (ReleaseRequested, ReleaseRequest, ProjectReleased)
		/// </summary>
		public CloudProjectActionType ViewState => _push.ActionType;

		/// <summary>
		/// Handles the notification, filters the data and sets the content shown to the user.
		/// </summary>
		private void ProcessNotificationInformations()
		{
			//definition of the locking user and projectname
			string unknownUserText = TextProvider.GetText("Locked.CollaborativeSolution.ReleaseRequested.UnknownUser");
			// If the project name is missing, the unknown-user text is shown in its place.
			string projectName = _push.BusinessObject?.Name ?? unknownUserText;

			//This is only required if the user is asked if he wants to release the project
			if (ViewState == CloudProjectActionType.RequestProjectToRelease)
			{
				// Placeholder {0} is the user and {1} is the project. Any action type other than
				// ReleaseRequested leaves RequestText null.
				RequestText = string.Format(TextProvider.GetText("Locked.CollaborativeSolution.ReleaseRequest.Text"), _push.Username ?? unknownUserText, projectName);
			}
		}
	}
}
