/*
 * Client for a cloud project store that lists, opens, saves, deletes, locks and unlocks projects
 * and manages project sharing through HTTP endpoints built from one root URL; most server errors
 * come back as logged nulls, empty results or ServerFile objects marked with a status rather than
 * as exceptions. Its lifecycle follows the commercial service's mall connection: after sign-in it
 * initializes the cloud connection and subscribes to project push notifications, and before the
 * connection changes it unsubscribes and closes the session. Incoming pushes are shown as modal
 * popups on the UI thread and can hand an open project over between users: the project is written
 * to a temp folder and opened locally. Most public calls first require the user to be signed in;
 * the sharing calls and the locking-user lookup do not check it.
 */
using System.Net.Http;
using System.IO;
using static Cyravex.TstCloud.Business.Web.Models.Enums;
using static Cyravex.Business.GlobalConstants;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Windows;

using Cyravex.Base.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Services;
using Cyravex.Base.Settings;
using Cyravex.Base.Web;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Net;
using Cyravex.SelectionTool.Platform.CloudNotification;
using Cyravex.SelectionTool.Platform.CloudNotification.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Cyravex.SelectionTool.Platform.CloudNotification.Models;
using Cyravex.SelectionTool.Platform.CloudNotification.Views;

using Cyravex.TstCloud.Business.Web.Models;

namespace Cyravex.SelectionTool.Platform.Siemens.ServerProjects
{
	public class ServerTiaFileService : IServerFileService
	{
		/// <summary>
		/// Chosen once, when the type is initialized: the TST cloud root if it is not null,
		/// otherwise the general root, plus a trailing slash so endpoint names can be appended
		/// directly, e.g. root + "Api/ExternalProjects/" + "LockProjects".
		/// </summary>
		private static readonly string RootPath = (WebConnectionConstants.GetTstCloudRootUrlPath() ?? WebConnectionConstants.GetRootUrlPath()) + "/";
		private static readonly string ApiBaseRoot = RootPath + "Api/ExternalProjects/";
		private static readonly string CloseSession = ApiBaseRoot + "CloseSession";
		private static readonly string CloseSolutionUrl = ApiBaseRoot + "CloseSolution";
		private static readonly string DeleteUrl = ApiBaseRoot + "DeleteProject";
		private static readonly string GetFilesUrl = ApiBaseRoot + "GetProjects";
		private static readonly string LockUrl = ApiBaseRoot + "LockProjects";
		private static readonly string OpenUrl = ApiBaseRoot + "OpenProject";
		private static readonly string SaveUrl = ApiBaseRoot + "SaveProject";
		private static readonly string UnlockUrl = ApiBaseRoot + "UnlockProjects";
		private static readonly string SharingActivateUrl = ApiBaseRoot + "SharingActivate";
		private static readonly string SharingGetExistingInformationUrl = ApiBaseRoot + "SharingGetExistingInformation";
		private static readonly string SharingDeactivateUrl = ApiBaseRoot + "SharingDeactivate";
		private static readonly string SharingModifyUrl = ApiBaseRoot + "SharingModify";
		private static readonly string SharingApplyAndReceiveUrl = ApiBaseRoot + "SharingApplyAndReceive";
		/// <summary>
		/// Unlike the endpoints above, this one sits under Api/SignalR rather than the
		/// external-projects base.
		/// </summary>
		private static readonly string SignalRFindUserUri = RootPath + "Api/SignalR/GetLockingUserInfo";
		private static readonly string InitCloudConnectionUrl = RootPath + "Api/ExternalProjects/InitCloudConnection";

		/// <summary>
		/// Ends with a backslash so the combined temp directory path ends with a separator, which
		/// the prefix check when writing a received project relies on.
		/// </summary>
		private const string CloudTempFolder = @"TiaSelectionProjects\";

		private readonly IConfiguration _configuration;

		/// <summary>
		/// Converts bytes to mebibytes: 52,428,800 bytes × 1/1,048,576 = 50.0, the unit Save
		/// compares against the configured malware-scan size limit.
		/// </summary>
		private const double ConversionFactor = 1.0 / (1024 * 1024);
		private const int UploadTimeout = 300000; // 5 min in ms

		private readonly ICommercialService _commercialService;
		private readonly IPopupService _popupService;
		private readonly IStatisticsService _statisticsService;
		private readonly ICloudNotificationService _cloudNotificationService;
		private readonly IHttpService _httpService;

		/// <summary>
		/// DI constructor
		/// </summary>
		/// <param name="commercialService">Service to get and process user information.</param>
		public ServerTiaFileService(ICommercialService commercialService, IConfiguration configuration, IStatisticsService statisticsService, IHttpService httpService, IPopupService popupService = null)
		{
			// Hooks the mall connection lifecycle: the changing handler tears down the push
			// subscription and session, and the changed handler sets them up again after sign-in.
			this._commercialService = commercialService;
			this._commercialService.MallConnectionChanging += this.OnMallConnectionChanging;
			this._commercialService.MallConnectionChanged += this.OnMallConnectionChanged;

			// Resolved through the service locator instead of being injected; InitSignalR skips
			// subscribing when it is null.
			this._cloudNotificationService = ServiceLocator.Current.GetInstance<ICloudNotificationService>();

			// Optional; when it is null ShowModal is never called, so the popup result is null,
			// its state is not Ok, and every incoming push is treated as declined.
			this._popupService = popupService;
			this._statisticsService = statisticsService;
			this._httpService = httpService;
			this._configuration = configuration;
		}

		/// <summary>
		/// Inits the SignalR Hub
		/// </summary>
		private void InitSignalR()
		{
			// this only works if signed in
			if (this._cloudNotificationService == null || !this._commercialService.IsSignedInToMall())
				return;

			// subscribe to notifications
			this._cloudNotificationService.Subscribe<CloudProjectPush>(this.OnNotifyAction);
		}

		/// <summary>
		/// Handles incoming notifications
		/// </summary>
		/// <param name="push"></param>
		private void OnNotifyAction(CloudProjectPush push)
		{
			// Null pushes are dropped before the dispatcher is touched.
			if (push == null)
				return;

			// The popups are WPF modal windows, so they are shown through the application
			// dispatcher; Invoke is synchronous, so the notifying thread waits until the user
			// closes the popup.
			Application.Current.Dispatcher.Invoke(() => { this.ShowNotification(push); });
		}

		/// <summary>
		/// sets push-dependend actions
		/// </summary>
		/// <param name="push"></param>
		private void ShowNotification(CloudProjectPush push)
		{
			// Only the two handover actions are handled; any other action type, such as FindUser,
			// is ignored.
			switch (push.ActionType)
			{
				case CloudProjectActionType.RequestProjectToRelease:
					this.ShowRequestToReleasePopup(push);
					break;
				case CloudProjectActionType.ReleaseProject:
					this.ShowProjectHasBeenReleasedPopup(push);
					break;
			}
		}

		/// <summary>
		/// Returns the temp folder for received projects and creates it on first use; because the
		/// folder constant ends in a backslash, the result ends with a separator too.
		/// </summary>
		private static string GetTiaTemporaryRootPath()
		{
			var dir = Path.Combine(Path.GetTempPath(), CloudTempFolder);

			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			return dir;
		}

		/// <summary>
		/// Shows the popup to inform user that his project is opened by another user
		/// </summary>
		/// <param name="push"></param>
		private void ShowProjectHasBeenReleasedPopup(CloudProjectPush push)
		{
			var vm = new ProjectRequestReleaseViewModel(push);
			var popupResult = this._popupService?.ShowModal<ProjectRequestReleasePopup>(vm);

			// Anything but an Ok close counts as declining, including the case of a missing popup
			// service, where the result is null.
			var decline = popupResult?.ResultState != PopupCloseStates.Ok;
			if (decline)
				return;

			var comm = new FileOpenCommand(this._popupService);

			// Fetches the project by the id carried in the push; the using declaration disposes
			// the returned file when the method ends, after its content has been copied to disk.
			using var file = this.Open(new ServerFile(push.BusinessObject.Id));

			// Open returns null when the user is signed out or on unmapped errors; NotFound, Error
			// and Locked come back as a file carrying that status.
			if (file == null)
				return;

			string filePath;

			// When the project is still locked, the push is turned around: its action becomes a
			// release request, sender and receiver are swapped, and this method runs again with
			// it, which shows the released popup once more.
			if (file.Status == FileStatus.Locked)
			{
				// the project is locked, too
				// so we give this guy the project
				// and the user that had to wait can open the project
				push.ActionType = CloudProjectActionType.RequestProjectToRelease;
				(push.ReceiverId, push.SenderId) = (push.SenderId, push.ReceiverId);
				this.ShowProjectHasBeenReleasedPopup(push);
				return;
			}
		    
			//store file in temp directory to be able to open it locally
		    var rootPath = Path.GetFullPath(GetTiaTemporaryRootPath());
		    // Resolving the full path and then checking the prefix keeps the written file inside
		    // the temp folder: a project name such as ..\x resolves outside it, and the method
		    // returns without writing.
		    filePath = Path.GetFullPath(Path.Combine(rootPath, push.BusinessObject.Name + ".tiacloud"));
		    if (!filePath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
			    return;

		    // FileMode.Create overwrites an earlier local copy with the same project name.
		    using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
		    {
			    // Open rewound the content to position 0, so the whole project is copied.
			    file.Content.CopyTo(fileStream);
		    }

		    // Opens the local copy through the regular file-open command and lists it among the
		    // recent files.
		    comm.FilePath = filePath;
		    comm.AddInRecentFiles = true;

		    comm.Execute(null);
		}

		/// <summary>
		/// Shows the popup to inform the user someone wants to load his project from opened mode
		/// </summary>
		/// <param name="push"></param>
		private void ShowRequestToReleasePopup(CloudProjectPush push)
		{
			var vm = new ProjectReleaseViewModel(push);
			var popupResult = this._popupService?.ShowModal<ProjectReleasePopup>(vm);
			
			// Declining leaves the project open here and sends nothing back.
			var decline = popupResult?.ResultState != PopupCloseStates.Ok;
			if (decline)
				return;

			// The reply goes back to the requester: this client's connection id is the sender, the
			// requester is the receiver, and the project is the same one.
			var cloudProjectPush = new CloudProjectPush
			{
				ActionType = CloudProjectActionType.ReleaseProject,
				SenderId = this._cloudNotificationService.GetConnectionId(),
				ReceiverId = push.SenderId,
				BusinessObject = push.BusinessObject
			};

			// The project is closed locally before it is released.
			var closeComm = new FileCloseCommand();
			closeComm.Execute(null);

			// The release is published only if the close left no file open, so the requester is
			// never told to open a project this client still has open.
			if (closeComm.CommandContext.IsFileOpened() == false)
				this._cloudNotificationService.Publish(cloudProjectPush);
		}

		public bool CanSave(params ServerFile[] files)
		{
			// Requires sign-in plus an id and content on every file; an empty array passes, since
			// the loop finds nothing to reject.
			if (!this._commercialService.IsSignedInToMall())
				return false;

			//----- Check the files to save ---
			foreach (var file in files)
			{
				//No id or no content?
				if ((string.IsNullOrEmpty(file.Id)) || (file.Content == null))
					return false;
			}

			return true;
		}

		public IEnumerable<ServerFile> Delete(params ServerFile[] files)
		{
			if (!this._commercialService.IsSignedInToMall())
				return new List<ServerFile>();

			// An empty or null selection returns an empty list without sending a request.
			if (files == null || !files.Any())
				return new List<ServerFile>();

			try
			{
				// The server takes all the ids as one JSON array in a single request.
				var ids = files.Select(file => file.Id).ToList();

				var result = this._httpService.Post(DeleteUrl, JsonContent.Create(ids));

				// A non-OK status is turned into an exception, so the general handler below logs
				// it and returns an empty list.
				if (result.StatusCode != System.Net.HttpStatusCode.OK)
				{
					throw new Exception($"server send status code '{result.StatusCode}'");
				}

				// On success the same ServerFile instances are returned, reset to Standard status.
				files.ForEach(file => file.Status = FileStatus.Standard);

				return files.ToList();
			}
			catch (WebException webExc)
			{
				// Without an HTTP response there is no status to map, and null is returned instead
				// of the empty list the other failure paths give.
				var webResponse = webExc.Response as HttpWebResponse;
				if (webResponse == null)
					return null;

				switch (webResponse.StatusCode)
				{
					// 404 and 416 are expected answers: they are mapped onto every file's status
					// instead of being logged, and 416 marks the projects as locked.
					case System.Net.HttpStatusCode.NotFound:
						files.ForEach(file => file.Status = FileStatus.NotFound);
						return files.ToList();
					case System.Net.HttpStatusCode.RequestedRangeNotSatisfiable:
						files.ForEach(file => file.Status = FileStatus.Locked);
						return files.ToList();
					default:
						GLog.Error(this,
							new ServerFileException(
								"Could not remove server projects. Look at inner exception",
								new Exception(webExc.GetResponseMessage(), webExc)));
						return new List<ServerFile>();
				}
			}
			catch (Exception ex)
			{
				GLog.Error(this,
					new ServerFileException("Could not remove server projects. Look at inner exception", ex));
				return new List<ServerFile>();
			}
		}


		/// <summary>
		/// Deserializes server files.
		/// </summary>
		/// <param name="json">The JSON.</param>
		/// <returns>Server Files.</returns>
		private static IEnumerable<ServerFile> DeserializeServerFiles(string json)
		{
			return JsonSerializer.Deserialize<IEnumerable<ServerFile>>(json);
		}

		/// <summary>
		/// Used by the sharing lookups; a JsonException from malformed JSON reaches
		/// SharingActivate's caller, since that method catches only WebException.
		/// </summary>
		private static ServerSharingInfo DeserializeSharingInfo(string json)
		{
			return JsonSerializer.Deserialize<ServerSharingInfo>(json);
		}

		public void CloseSolution()
		{
			// When signed out nothing is sent; only WebException is caught, so other failures
			// propagate to the caller.
			if (!this._commercialService.IsSignedInToMall())
				return;

			try
			{
				this._httpService.Get(CloseSolutionUrl);
			}
			catch (WebException exception)
			{
				var exc = new ServerFileException("Could close Solution. Look at inner exception", 
					new Exception(exception.GetResponseMessage(), exception));
				GLog.Error(this, exc);
			}
		}

		public IEnumerable<ServerFile> GetFiles()
		{
			if (!this._commercialService.IsSignedInToMall())
				return new List<ServerFile>();

			// Every exception is logged and an empty sequence returned, the same result as a store
			// with no projects.
			try
			{
				var files = this._httpService.Get<List<ServerFile>>(GetFilesUrl);
				// Sorted newest first by last write time; a null body yields an empty list.
				return files?.OrderByDescending(file => file.LastWriteTime.Ticks).ToList() ?? new List<ServerFile>();
			}
			catch (WebException exception)
			{
				var exc = new ServerFileException("Could not load server files. Look at inner exception",
					new Exception(exception.GetResponseMessage(), exception));
				GLog.Error(this, exc);
				return Enumerable.Empty<ServerFile>();
			}
			catch (Exception exception)
			{
				var exc = new ServerFileException("Could not load server files. Look at inner exception", exception);
				GLog.Error(this, exc);

				return Enumerable.Empty<ServerFile>();
			}
		}

		public bool LockProjects(params ServerFile[] files)
		{
			if (!this._commercialService.IsSignedInToMall())
				return false;

			// Nothing to lock counts as success, while being signed out counts as failure.
			if (files == null || !files.Any())
				return true;

			try
			{
				var ids = files.Select(file => file.Id).ToList();

				// All ids are locked in one request, so the result is all or nothing, with no
				// status per file.
				var result = this._httpService.Post(LockUrl, JsonContent.Create(ids));

				if (result.StatusCode != System.Net.HttpStatusCode.OK)
				{
					throw new Exception($"server send status code '{result.StatusCode}'");
				}

				return true;
			}
			catch (WebException webExc)
			{
				GLog.Error(this,
					new ServerFileException("Could not lock server projects. Look at inner exception",
						new Exception(webExc.GetResponseMessage(), webExc)));
				return false;
			}
			catch (Exception ex)
			{
				GLog.Error(this,
					new ServerFileException("Could not lock server projects. Look at inner exception", ex));
				return false;
			}
		}

		private void OnMallConnectionChanged()
		{
			if (!this._commercialService.IsSignedInToMall())
				return;

			// Cloud initialization runs synchronously on the event's thread and only logs its
			// failure, so the push subscription is still started afterwards on a task that is not
			// awaited.
			this.InitializeCloudConnection();
			//start a thread to work in background
			Task.Factory.StartNew(this.InitSignalR);
		}

		/// <summary>
		/// Initializes the cloud connection on the server
		/// </summary>
		private void InitializeCloudConnection()
		{
			try
			{
				var response = this._httpService.Get(InitCloudConnectionUrl);
				
				// A non-OK status is wrapped as an exception only to reach the same log call as
				// transport errors; nothing is rethrown to the event raiser.
				if (response.StatusCode != System.Net.HttpStatusCode.OK)
				{
					throw new Exception("Could not initialize cloud");
				}
			}
			catch (Exception exc)
			{
				GLog.Error(this, new Exception("Could not initialize cloud", exc));
			}
		}

		private void OnMallConnectionChanging()
		{
			// Acts only while the user is still signed in, because the session close needs the
			// current session.
			if (!this._commercialService.IsSignedInToMall())
				return;

			try
			{
				this._cloudNotificationService.Unsubscribe<CloudProjectPush>(this.OnNotifyAction);

				// The session is closed after unsubscribing; if unsubscribing throws, the close
				// request is skipped and the error is logged.
				this._httpService.Get(CloseSession);
			}
			catch (WebException exception)
			{
				var exc = new ServerFileException("Could not close session. Look at inner exception",
					new Exception(exception.GetResponseMessage(), exception));
				GLog.Error(this, exc);
			}
			catch (Exception exc)
			{
				var ex = new ServerFileException("Could not close session. Look at inner exception", exc);
				GLog.Error(this, ex);
			}
		}

		public ServerFile Open(ServerFile file)
		{
			if (!this._commercialService.IsSignedInToMall())
				return null;

			// The sign-in check comes first, so a null file while signed out returns null instead
			// of throwing.
			ArgumentNullException.ThrowIfNull(file, nameof(file));

			try
			{
				var response = this._httpService.Get($"{OpenUrl}?fileId={file.Id}");
				// NoContent is treated as a failure and ends in the general handler, which logs it
				// and returns null.
				if (response.StatusCode == System.Net.HttpStatusCode.NoContent)
				{
					throw new Exception(
						$"Obsolete process: The current release status still provides 'NoContent' back. " +
						$"With V2016.1 descriptive error messages are passed.{Environment.NewLine}({response.Content.ToString()})");
				}

				var content = response.Content.ReadAsStream();
				if (content == null)
					throw new Exception("response has no result stream");

				// The response is copied into memory and rewound so callers read the whole project
				// from the start; the passed file itself is filled and returned.
				var memoryStream = new MemoryStream();
				content.CopyTo(memoryStream);
				memoryStream.Position = 0;
				file.Content = memoryStream;

				return file;
			}
			catch (WebException webExc)
			{
				var webResponse = webExc.Response as HttpWebResponse;
				if (webResponse == null)
					return null;

				switch (webResponse.StatusCode)
				{
					// Expected statuses are returned on the same file instance without logging:
					// 404 as NotFound, 400 as Error and 416 as Locked.
					case System.Net.HttpStatusCode.NotFound:
						file.Status = FileStatus.NotFound;
						return file;
					case System.Net.HttpStatusCode.BadRequest:
						file.Status = FileStatus.Error;
						return file;
					case System.Net.HttpStatusCode.RequestedRangeNotSatisfiable:
						file.Status = FileStatus.Locked;
						return file;
					default:
						GLog.Error(this,
							new ServerFileException(
								"Could not open server projects. Look at inner exception",
								new Exception(webExc.GetResponseMessage(), webExc)));
						return null;
				}
			}
			catch (Exception ex)
			{
				GLog.Error(this, new ServerFileException("Could not open server project. Look at inner exception", ex));
				return null;
			}
		}

		/// <summary>
		/// Get locking user name of project
		/// </summary>
		/// <param name="projectId"></param>
		/// <returns></returns>
		public string SignalRGetLockingUser(string projectId)
		{
			// No sign-in check here; an empty id returns null without sending a request.
			if (string.IsNullOrEmpty(projectId))
				return null;

			// Only the project id and the FindUser action are sent; sender and receiver stay
			// unset.
			var postModel = new CloudProjectPush()
			{
				BusinessObject = new WebBusinessObject {Id = projectId},
				ActionType = CloudProjectActionType.FindUser
			};

			try
			{
				// The server's answer is read as a string; any failure is logged and null
				// returned.
				var result = this._httpService.Post<string>(SignalRFindUserUri, JsonContent.Create(postModel));
				return result;
			}
			catch (Exception ex)
			{
				GLog.Error(this, new CloudNotificationServiceException("No User found", ex));
			}

			return null;
		}

		public IEnumerable<ServerFile> Save(params ServerFile[] files)
		{
			if (!this._commercialService.IsSignedInToMall())
				return Enumerable.Empty<ServerFile>();
			
			try
			{
				
				// Files are uploaded one request each, in order; a failure on one file stops the
				// loop, and the files already sent stay uploaded.
				foreach (var file in files)
				{
					// Files without content are skipped, but they are still marked Standard (available)
					// below.
					if (file.Content == null)
						continue;

					// E.g. 62,914,560 bytes × ConversionFactor = 60.0, which exceeds a 50 MB limit
					// and throws before that file is sent.
					var fileSizeInMegabyte = file.Content.Length * ConversionFactor;

					if (fileSizeInMegabyte > this._configuration.MalwareScanApiMaxFileSizeInMB)
					{
						throw new MaxUploadSizeExceededException(
						file.Name, 
						fileSizeInMegabyte, 
						this._configuration.MalwareScanApiMaxFileSizeInMB);
					}

					// The request body is the content stream itself, read from its current
					// position.
					var result = this._httpService.Post(SaveUrl, new StreamContent(file.Content));
					if (result.StatusCode != System.Net.HttpStatusCode.OK)
					{
						throw new Exception($"The server has the code '{result.StatusCode}' sent when you save the projects.");
					}
				}

				files.ForEach(file => file.Status = FileStatus.Standard);
				
				// Not awaited, so Save returns without waiting for the statistics call.
				this._statisticsService.RecordAsync(StatisticsEventIds.CloudSaveSelection);

				return files.ToList();
			}
			catch (WebException webExc)
			{
				var webResponse = webExc.Response as HttpWebResponse;
				if (webResponse == null)
					return Enumerable.Empty<ServerFile>();

				// 416 marks every file as Locked and returns the passed array.
				if (webResponse.StatusCode == System.Net.HttpStatusCode.RequestedRangeNotSatisfiable)
				{
					files.ForEach(file => file.Status = FileStatus.Locked);
					return files;
				}

				GLog.Error(this,
					new ServerFileException("Could not save server projects." + "Look at inner exception",
						new Exception(webExc.GetResponseMessage(), webExc)));
				return Enumerable.Empty<ServerFile>();
			}
			catch (Exception ex) when (ex is not Net.MaxUploadSizeExceededException)
			{
				GLog.Error(this,
					new ServerFileException("Could not save server projects. Look at inner exception", ex));
				return Enumerable.Empty<ServerFile>();
			}
		}

		public ServerSharingInfo SharingActivate(ServerFile file, bool isCollaborativeWorking)
		{
			if (file == null)
				return null;

			try
			{
				// The flag is formatted by bool.ToString, e.g. isCollaborativeWorking=True.
				var result = this._httpService.Get($"{SharingActivateUrl}?fileId={file.Id}&isCollaborativeWorking={isCollaborativeWorking}");
				// A non-OK status throws a plain Exception, which the WebException handler below
				// does not catch, so it reaches the caller.
				if (result.StatusCode != System.Net.HttpStatusCode.OK)
				{
					throw new Exception($"server send status code '{result.StatusCode}'");
				}

				var content = result.Content.ReadAsStream();
				// An empty body means there is no sharing info and gives null.
				if (content.Length <= 0)
					return null;

				string json;

				using (var streamReader = new StreamReader(content))
				{
					json = streamReader.ReadToEnd();
				}

				return DeserializeSharingInfo(json);
			}
			catch (WebException webExc)
			{
				GLog.Error(this,
					new ServerFileException("Could not activate sharing of project. Look at inner exception",
						new Exception(webExc.GetResponseMessage(), webExc)));
				return null;
			}
		}

		public ServerFile SharingApplyAndReceive(ServerSharingInfo sharingInfo)
		{
			if (sharingInfo == null)
				return null;

			try
			{
				// Sends the whole sharing info as JSON and receives the shared project's content
				// in return.
				var result = this._httpService.Post(SharingApplyAndReceiveUrl, JsonContent.Create(sharingInfo));
				if (result.StatusCode != System.Net.HttpStatusCode.OK)
				{
					throw new Exception($"server send status code '{result.StatusCode}'");
				}

				var content = result.Content.ReadAsStream();
				if (content == null)
					throw new Exception("response has no result stream");

				var memoryStream = new MemoryStream();
				content.CopyTo(memoryStream);
				memoryStream.Position = 0;

				// The result is a new file built from the sharing info, identified by SharedId and
				// named by ProjectName, and its content has been rewound for reading.
				return new ServerFile(sharingInfo.SharedId)
				{
					Content = memoryStream,
					Name = sharingInfo.ProjectName
				};
			}
			catch (WebException webExc)
			{
				var webResponse = webExc.Response as HttpWebResponse;
				if (webResponse == null)
					return null;

				var statusCode = webResponse.StatusCode;
				switch (statusCode)
				{
					// 403 and 404 are logged and also returned as a content-less file carrying
					// Unauthorized or NotFound, which separates them from other failures, which
					// give null.
					case System.Net.HttpStatusCode.Forbidden:
						GLog.Error(this,
							new ServerFileException("Not authorized",
								new Exception(webExc.GetResponseMessage(), webExc)));
						return new ServerFile {Status = FileStatus.Unauthorized};
					case System.Net.HttpStatusCode.NotFound:
						GLog.Error(this,
							new ServerFileException("Project not found with SharingInformation",
								new Exception(webExc.GetResponseMessage(), webExc)));
						return new ServerFile {Status = FileStatus.NotFound};
					}

				// 416 returns a Locked marker file without logging.
				if (statusCode == System.Net.HttpStatusCode.RequestedRangeNotSatisfiable)
					return new ServerFile {Status = FileStatus.Locked};

				GLog.Error(this, new ServerFileException("Could not apply sharing of project. Look at inner exception",
					new Exception(webExc.GetResponseMessage(), webExc)));
				return null;
			}
			catch (Exception exc)
			{
				GLog.Error(this,
					new ServerFileException("Could not apply sharing of project. Look at inner exception", exc));
				return null;
			}
		}

		public bool SharingDeactivate(ServerFile file)
		{
			if (file == null)
				return false;

			try
			{
				var result = this._httpService.Get(SharingDeactivateUrl + "?fileId=" + file.Id);
				// As in SharingActivate, a non-OK status throws past the WebException handler to
				// the caller.
				if (result.StatusCode != System.Net.HttpStatusCode.OK)
				{
					throw new Exception($"server send status code '{result.StatusCode}'");
				}

				var content = result.Content.ReadAsStream();
				// An empty body counts as not deactivated.
				if (content.Length <= 0)
					return false;

				string json;

				using (var streamReader = new StreamReader(content))
				{
					json = streamReader.ReadToEnd();
				}

				// The body is read as a JSON true or false.
				return JsonSerializer.Deserialize<bool>(json);
			}
			catch (WebException webExc)
			{
				GLog.Error(this,
					new ServerFileException("Could not deactivate sharing of project. Look at inner exception",
						new Exception(webExc.GetResponseMessage(), webExc)));
				return false;
			}
		}

		public ServerSharingInfo SharingGetExistingInformation(ServerFile file)
		{
			if (file == null)
				return null;

			try
			{
				var result = this._httpService.Get(SharingGetExistingInformationUrl + "?fileId=" + file.Id);
				if (result.StatusCode != System.Net.HttpStatusCode.OK)
				{
					throw new Exception($"server send status code '{result.StatusCode}'");
				}

				var content = result.Content.ReadAsStream();
				if (content.Length <= 0)
					return null;

				string json;

				using (var streamReader = new StreamReader(content))
				{
					json = streamReader.ReadToEnd();
				}

				return DeserializeSharingInfo(json);
			}
			catch (WebException webExc)
			{
				var webResponse = webExc.Response as HttpWebResponse;
				if (webResponse == null)
					return null;

				switch (webResponse.StatusCode)
				{
					// 401 and 400 are logged with their own messages and give null.
					case System.Net.HttpStatusCode.Unauthorized:
						GLog.Error(this,
							new ServerFileException("Not authorized",
								new Exception(webExc.GetResponseMessage(), webExc)));
						return null;
					case System.Net.HttpStatusCode.BadRequest:
						GLog.Error(this,
							new ServerFileException("Could not find any Project. Look at inner exception",
								new Exception(webExc.GetResponseMessage(), webExc)));
						return null;
					// 404 is read as the project having no sharing: an info carrying only the
					// project name is returned, so callers get a non-null result, unlike the other
					// failures, which give null.
					case System.Net.HttpStatusCode.NotFound:
						GLog.Error(this,
							new ServerFileException(
								"Could not find sharing of project with id: " + file.Id + ". Look at inner exception",
								new Exception(webExc.GetResponseMessage(), webExc)));
						return new ServerSharingInfo {ProjectName = file.Name};
					default:
						GLog.Error(this,
							new ServerFileException(
								"Error while getting Sharing of a Project. Look at inner exception",
								new Exception(webExc.GetResponseMessage(), webExc)));
						return null;
				}
			}
			catch (Exception exc)
			{
				GLog.Error(this,
					new ServerFileException("Error while getting Sharing of a Project. Look at inner exception", exc));
				return null;
			}
		}

		public bool SharingModify(ServerSharingInfo currentSharingInfo)
		{
			if (currentSharingInfo == null)
				return false;

			try
			{
				// Posts the full info; success means an OK status only, and no body is read.
				var result = this._httpService.Post(SharingModifyUrl, JsonContent.Create(currentSharingInfo));
				if (result.StatusCode != System.Net.HttpStatusCode.OK)
				{
					throw new Exception($"server send status code '{result.StatusCode}'");
				}

				return true;
			}
			catch (WebException webExc)
			{
				GLog.Error(this,
					new ServerFileException("Could not modify existing Sharing. Look at inner exception",
						new Exception(webExc.GetResponseMessage(), webExc)));
				return false;
			}
			catch (Exception exc)
			{
				GLog.Error(this,
					new ServerFileException("Could not modify existing Sharing. Look at inner exception", exc));
				return false;
			}
		}

		public bool UnlockFile(params ServerFile[] files)
		{
			if (!this._commercialService.IsSignedInToMall())
				return false;

			// Mirrors LockProjects: an empty selection succeeds without a request, being signed
			// out fails, and all ids go in one request with an all-or-nothing result.
			if (files == null || !files.Any())
				return true;
			
			try
			{
				var ids = files.Select(file => file.Id).ToList();

				var result = this._httpService.Post(UnlockUrl, JsonContent.Create(ids));

				if (result.StatusCode != System.Net.HttpStatusCode.OK)
				{
					throw new Exception($"server send status code '{result.StatusCode}'");
				}
				
				return true;
			}
			catch (WebException webExc)
			{
				GLog.Error(this,
					new ServerFileException("Could not unlock server projects. Look at inner exception",
						new Exception(webExc.GetResponseMessage(), webExc)));
				return false;
			}
			catch (Exception ex)
			{
				GLog.Error(this,
					new ServerFileException("Could not unlock server projects. Look at inner exception", ex));
				return false;
			}
		}

	}
}
