using static Cyravex.TstCloud.Business.Web.Models.Enums;
using Cyravex.TstCloud.Business.Web.Models;
#region Using directives


using System;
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
	/// This class serves as the viewmodel for the <see cref="ProjectRequestRelease"/>.
	/// </summary>
	public class ProjectRequestReleaseViewModel : BasePopupViewModel 
	{
		private ICloudNotificationService _cloudNotificationService;	// Service that provides project notification communication 
		private ITextProvider<string> _textProvider;		// Helper service for multi language suport
		private IServerFileService _serverFileService;
		private string _requestText;				// The content shown to the user
		private string _projectNameText;
		private string _releaseButtonText;
		private readonly CloudProjectPush _push;			// Projectpush for the hub
		private bool _releaseOfProjectRequested;

		/// <summary>
		/// Constructor of the View Model.
		/// </summary>
		/// <param name="push">Gets the projectpush and defines the view state.</param>
		public ProjectRequestReleaseViewModel(CloudProjectPush push)
		{
			_push = push;
			ProcessNotificationInformations();
		}

		/// <summary>
		/// Gets and syncs the CloudnotificationService for Release publishing.
		/// </summary>
		public ICloudNotificationService CloudNotificationService => _cloudNotificationService ??= ServiceLocator.Current.GetInstance<ICloudNotificationService>();

		/// <summary>
		/// Gets and syncs the Server File service for convenient project access.
		/// </summary>
		public IServerFileService ServerFileService => _serverFileService ??= ServiceLocator.Current.GetInstance<IServerFileService>();

		/// <summary>
		/// Gets and syncs the text provider for multi language support.
		/// </summary>
		public ITextProvider<string> TextProvider => _textProvider ??= ServiceLocator.Current.GetInstance<ITextProvider<string>>();

		/// <summary>
		/// Get ViewState (ReleaseRequested, ReleaseRequest, ProjectReleased)
		/// </summary>
		public CloudProjectActionType ViewState => _push.ActionType;

		/// <summary>
		/// Handles the notification, filters the data and sets the content to be shown to the user.
		/// </summary>
		private void ProcessNotificationInformations()
		{
			//definition of the locking user and projectname
			string unknownUserText = TextProvider.GetText("Locked.CollaborativeSolution.ReleaseRequested.UnknownUser");
			string projectName = _push.BusinessObject?.Name ?? unknownUserText;

			//if the user requests the release of the project
			if (ViewState == CloudProjectActionType.RequestProjectToRelease)
			{
				// The lock holder is looked up by project id. A null id is passed on when the push
				// has no business object.
				string lockingUser = ServerFileService.SignalRGetLockingUser(_push.BusinessObject?.Id);
				// The same locking user fills both placeholders of the description.
				RequestText = string.Format(TextProvider.GetText("Locked.CollaborativeSolution.Description"), lockingUser, lockingUser);
				ReleaseButtonText = TextProvider.GetText("Locked.CollaborativeSolution.ReleaseRequest");
				ProjectNameText = TextProvider.GetText("PortView.Project.Name") + ": " + projectName;
				return;
			}

			//if the project has been released. 
			if (ViewState == CloudProjectActionType.ReleaseProject)
			{
				string username = _push.Username ?? unknownUserText;
				// Placeholder {0} is the project and {1} is the releasing user.
				RequestText = string.Format(TextProvider.GetText("Locked.CollaborativeSolution.ProjectReleased.Description"), projectName, username);
				ReleaseButtonText = TextProvider.GetText("LoadSave.Dialog.Header.OpenProject");
			}
		}

		/// <summary>
		/// Gets or sets the text of the release button.
		/// </summary>
		public string ReleaseButtonText
		{
			get => _releaseButtonText;
			set
			{
				_releaseButtonText = value;
				RaisePropertyChanged(nameof(ReleaseButtonText));
			}
		}

		/// <summary>
		/// Gets or sets the name of the project.
		/// </summary>
		public string ProjectNameText
		{
			get => _projectNameText;
			set
			{
				_projectNameText = value;
				RaisePropertyChanged(nameof(ProjectNameText));
			}
		}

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
		/// Overrides the present implementation of the Release event.
		/// </summary>
		protected override void OnOkCommandExecute()
		{
			//case: releaserequested -> Publish a request to the lockinguser to release.
			if (ViewState == CloudProjectActionType.RequestProjectToRelease)
			{
				// The button text becomes a stamp of when the request was sent, in local time
				// formatted as dd.MM.yyyy - HH:mm.
				ReleaseButtonText = $"{TextProvider.GetText("Locked.CollaborativeSolution.ReleaseRequested")} - {DateTime.Now:dd.MM.yyyy - HH:mm}";
				// Once set, this flag keeps OK disabled for the rest of this dialog's life, so the
				// request is sent at most once.
				_releaseOfProjectRequested = true;

				// Only the project and the action are filled in; Username and the sender and
				// receiver ids stay unset. Type is filled by the Push constructor.
				CloudProjectPush projectPush = new()
				{
					BusinessObject = _push.BusinessObject,
					ActionType = CloudProjectActionType.RequestProjectToRelease
				};
				// Publish swallows failures, so the button shows the request as sent even if it
				// was not delivered.
				CloudNotificationService.Publish(projectPush);
				((DelegateCommand<object>)OkCommand).RaiseCanExecuteChanged();
				return;
			}
			//case: projectreleased -> opens the project
			if (ViewState == CloudProjectActionType.ReleaseProject)
			{
				// Only ProjectReleased reaches the base OK handling; any other state does nothing
				// here.
				base.OnOkCommandExecute();
			}
		}

		/// <inheritdoc />
		protected override bool OnOkCommandCanExecute()
		{
			return base.OnOkCommandCanExecute()
				&& _releaseOfProjectRequested == false;
		}
	}
}
