/*
 * Keeps one SignalR hub connection to the cloud root URL. Publish sends pushes through it, and
 * incoming "broadcastMessage" JSON is fanned out to subscribed observers.
 * CheckAndRestartConnection, run under a static lock, builds and starts the connection lazily on
 * demand. It makes up to ten attempts, five seconds apart. Once connected, the connection id is
 * registered through a web API, which the hub needs in order to route pushes to this client. The
 * connection, the registration flag, the restart counter and the observer list are shared by every
 * entry point and by SignalR's background callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Cyravex.Base.Web;
using Cyravex.Base.Settings;
using Cyravex.Collections.Concurrent;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.CloudNotification.Models;
using Cyravex.SelectionTool.Platform.Services;
using Cyravex.Business.SelectionTool.Services;


namespace Cyravex.SelectionTool.Platform.CloudNotification
{
	//  <inheritdoc cref="ICloudNotificationService"/>
	public class CloudNotificationService : ICloudNotificationService, IDisposable
	{
		#region Constants
		private const string EventName = "broadcastMessage";
		private const string UnknownPushType = "Unknown type";
		/// <summary>
		/// Together with RestartDelay, a single call can block its caller for about 10 × 5000 ms
		/// before giving up.
		/// </summary>
		private const int MaxRestartCount = 10;
		private const string SendMethod = "send";
		private const int RestartDelay = 5000;
		private const string SignalRServerPath = "/signalr/hubs";
		private const string ApiSignalRRegistAtSignalRHub = "Api/SignalR/RegistAtSignalRHub";
		#endregion

		#region Fields
		/// <summary>
		/// The lock is static, so starting a connection is serialized across all instances of this
		/// class, not just this one.
		/// </summary>
		private static readonly object SignalRLock = new();
		private readonly IBasicAuthProvider _basicAuthProvider;
		private readonly ICommercialService _commercialService;
		private readonly IHttpService _httpService;
		private readonly string _signalRServerUri;
		private readonly IUrlService _urlService;
		/// <summary>
		/// This is true only after the web API accepted the current connection id. It is reset
		/// whenever a new connection is built or SignalR reconnects.
		/// </summary>
		private bool _hasHubRegistration;
		private int _restartCount;
		private readonly ConcurrentList<INotificationObserver> _observers = new();
		private readonly object _lock = new();
		#endregion

		#region Properties
		private HubConnection _serverConnection;
		#endregion

		#region Constructor/Destructor
		//  Initializes a new instance of the <see cref="CloudNotificationService"/> class.
		public CloudNotificationService(
			IHttpService httpService,
			IUrlService urlService,
			IBasicAuthProvider basicAuthProvider,
			ICommercialService commercialService)
		{
			_httpService = httpService;
			_urlService = urlService;
			_basicAuthProvider = basicAuthProvider;
			_commercialService = commercialService;
			// The test cloud root is used when it is non-null. The hub URL is this root plus
			// "/signalr/hubs".
			_signalRServerUri = WebConnectionConstants.GetTstCloudRootUrlPath() ?? WebConnectionConstants.GetRootUrlPath();
		}

		public void Dispose()
		{
			// Dispose blocks until the connection is stopped and disposed. It does nothing if no
			// connection exists.
			CleanUpServerConnection().Wait();
		}

		#endregion

		#region ICloudNotificationService-Implementations

		//  <inheritdoc />
		public string GetConnectionId()
		{
			CheckAndRestartConnection();
			// This can return null when all restart attempts failed.
			return _serverConnection?.ConnectionId;
		}

		//  <inheritdoc />
		public void Publish(Push push)
		{
			// When the connection cannot be started, the push is dropped and only the failure
			// logged inside CheckAndRestartConnection remains.
			if (!CheckAndRestartConnection())
			{
				return;
			}

			try
			{
				// The call blocks until the hub acknowledges the push. Failures are logged, not
				// rethrown.
				_serverConnection.InvokeAsync(SendMethod, push).Wait();
			}
			catch (Exception ex)
			{
				GLog.Error(this, new CloudNotificationServiceException("Could not publish the given notifications. Look at inner exception.", ex));
			}
		}

		//  <inheritdoc />
		public void Subscribe<TPush>(Action<TPush> notifyAction, Func<TPush, bool> pushFilter = null) where TPush : Push
		{
			if (notifyAction == null)
			{
				throw new ArgumentNullException(nameof(notifyAction));
			}

			if (!CheckAndRestartConnection())
			{
				return;
			}

			// _lock serializes this with RenewHubRegistration, so a connection id is sent to the
			// web API once while the flag stays set.
			lock (_lock)
			{
				if (!_hasHubRegistration)
				{
					// This runs before the observer is added, so RenewHubRegistration, which needs
					// at least one observer, cannot yet count this one.
					RegisterAtSignalRHub();
				}
			}

			NotificationObserver<TPush> observer = new(notifyAction, pushFilter);
			_observers.Add(observer);

			GLog.Info(this, $"Push notification has been subscribed. (push-type:{typeof(TPush).Name}; observers-count:{_observers.Count})");
		}

		//  <inheritdoc />
		public void Unsubscribe<TPush>(Action<TPush> notifyAction) where TPush : Push
		{
			ArgumentNullException.ThrowIfNull(notifyAction, "notifyAction");

			// Delegate equality is used here, so every observer registered with the same action is
			// removed, including one subscribed twice.
			List<INotificationObserver> foundObservers = _observers.Where(observer => observer.HasNotifyAction(notifyAction)).ToList();
			if (!foundObservers.Any())
			{
				return;
			}

			_observers.Remove(foundObservers);

			GLog.Info(this, $"Push notification has been unsubscribed. (push-type:{typeof(TPush).Name}; observers-count:{_observers.Count})");
		}

		#endregion

		#region Instance-Methods
		private bool CheckAndRestartConnection()
		{
			lock (SignalRLock)
			{
				// repeat while state is neither `HubConnectionState.Connected` nor `HubConnectionState.Connecting` and
				// `restartCount` is less than a maximum.
				while (_serverConnection?.State is not HubConnectionState.Connected and not HubConnectionState.Connecting &&
					_restartCount < MaxRestartCount)
				{
					if (StartHub())
					{
						_restartCount = 0;
						return true;
					}

					// The counter is reset on a successful start and when a call gives up, so
					// later calls try again.
					_restartCount++;
					GLog.Info(this, "Hub was restarted");

					Task.Delay(RestartDelay).Wait();
				}

				// This is reached when the connection was already Connected or Connecting, or when
				// ten failed attempts ended the loop.
				if (_restartCount < MaxRestartCount)
				{
					return true;
				}

				CloudNotificationServiceException exception = new($"The start of the SignalR connection was unsuccessful after {MaxRestartCount} attempts.");
				GLog.Error(this, exception);
				// The counter is reset so that the next call starts another full round of ten
				// attempts.
				_restartCount = 0;
				return false;
			}
		}

		/// <summary>
		/// The signature matches HubConnection.Closed. That event fires after automatic reconnect
		/// gives up, and the connection is then nulled so the next check builds a fresh one.
		/// </summary>
		private async Task CleanUpServerConnection(Exception ex = null)
		{
			if (_serverConnection == null)
			{
				return;
			}

			// The handler is detached before StopAsync, so stopping does not raise Closed back
			// into this method.
			_serverConnection.Closed -= CleanUpServerConnection;
			await _serverConnection.StopAsync();
			await _serverConnection.DisposeAsync();
			_serverConnection = null;
		}

		private void CreateServerConnection()
		{
			string url = $"{_signalRServerUri}{SignalRServerPath}";
			string userAgent = _commercialService.GetUserAgent();

			try
			{
				GLog.Info(this, $"CreateServerConnection: Connecting to URL \"{url}\"");
				// Basic auth and the user agent are added to the request headers of every
				// connection request. WithAutomaticReconnect uses SignalR's default retry delays.
				_serverConnection = new HubConnectionBuilder()
					.WithUrl(url, options =>
					{
						_basicAuthProvider.AddBasicAuthTo(options.Headers);
						options.Headers["User-Agent"] = userAgent;
					})
					.WithAutomaticReconnect()
					.Build();
				_serverConnection.Closed += CleanUpServerConnection;
				// A new or reconnected connection has a new connection id, which the hub does not know yet.
				_serverConnection.Reconnected += _ =>
				{
					_hasHubRegistration = false;
					return RenewHubRegistration();
				};
				// A freshly built connection gets a new id, which the hub does not know yet.
				_hasHubRegistration = false;

				// The receive handler is attached before StartAsync, so messages that arrive
				// straight after the start are not lost.
				RegistNotifications(_serverConnection);
			}
			catch (Exception ex)
			{
				GLog.Error(this, $"Failed to {nameof(CreateServerConnection)} to URL \"{url}\"");
				throw new CloudNotificationServiceException("could not connect with notification server", ex);
			}
		}

		/// <summary>
		/// Returns the push-type. (last part of whole type path oder Unknown)
		/// </summary>
		/// <param name="push">the push event data</param>
		/// <returns>The type of this push.</returns>
		private string GetPushType(JsonElement? push)
		{
			if (push is null)
			{
				return UnknownPushType;
			}

			// The raw JSON text of "type" is used, split on '.', and its last segment is used only
			// in the log line.
			string typeString = push.Value.TryGetProperty("type", out JsonElement json) ? json.GetRawText() : null;
			if (string.IsNullOrEmpty(typeString))
			{
				return UnknownPushType;
			}

			string[] splittedSegments = typeString.Split('.');
			return splittedSegments.LastOrDefault();
		}

		private void OnReceiverNotification(JsonElement push)
		{
			try
			{
				string pushType = GetPushType(push);
				GLog.Info(this, $"Incoming push registered. (push-type:{pushType})");
				GLog.Info(this, $"There are {_observers.Count} observers informed.");

				// Each observer receives the untyped element and decides for itself whether to
				// deserialize and act on it. An exception from one observer stops delivery to the
				// observers after it for this message.
				foreach (INotificationObserver observer in _observers)
				{
					observer.Notify(push);
				}
			}
			catch (Exception ex)
			{
				GLog.Error(this, new CloudNotificationServiceException("The element could not be processed and distributed. Look at inner exception.", ex));
			}
		}

		private void RegisterAtSignalRHub()
		{
			string url = _urlService.GetTstCloudUrl(ApiSignalRRegistAtSignalRHub);
			// GetConnectionId may itself check or restart the connection before the id is read.
			Dictionary<string, string> parameters = new()
			{
				["connectionId"] = GetConnectionId()
			};

			// The registration flag below is set only for a success status code.
			HttpResponseMessage response = _httpService.Get(url, parameters);

			try
			{
				// A non-success status code throws here, and the catch then leaves the flag false.
				response.EnsureSuccessStatusCode();
				StringBuilder messageBuilder = new();
				messageBuilder.AppendLine("Hub has been successfully registered.");
				messageBuilder.AppendLine($"response-code:{response.StatusCode}");

				GLog.Info(this, messageBuilder.ToString());

				_hasHubRegistration = true;
			}
			catch (Exception ex)
			{
				GLog.Error(this, new CloudNotificationServiceException($"Client could not be connected To SignalRHub. Look at inner exception: {ex}", ex));

				_hasHubRegistration = false;
			}
		}

		/// <summary>
		/// Provides our server or client application to be WebSocket enabled.
		/// And inform hub to send a client echo message.
		/// </summary>
		/// <param name="notificationServer">SignalR network socket</param>
		private void RegistNotifications(HubConnection notificationServer)
		{
			try
			{
				ArgumentNullException.ThrowIfNull(notificationServer, "notificationServer");
				// Failures are only logged. A connection without this handler would still start
				// but never deliver pushes.
				notificationServer.On<JsonElement>(EventName, OnReceiverNotification);
			}
			catch (Exception ex)
			{
				GLog.Error(this, new CloudNotificationServiceException("Could not regist User to Notifications. Look at inner exception.", ex));
			}
		}

		private Task RenewHubRegistration()
		{
			// This runs on the thread pool. When it is called from StartHub, which holds
			// SignalRLock, the nested GetConnectionId waits for that lock until the start returns.
			return Task.Run(() =>
			{
				lock (_lock)
				{
					// With no observers nothing is sent, and the first Subscribe performs the
					// registration instead.
					if (!_hasHubRegistration && _observers.Count > 0)
					{
						RegisterAtSignalRHub();
					}
				}
			});
		}

		private bool StartHub()
		{
			try
			{
				GLog.Info(this, "Clean hub connection.");
				// Any previous connection is stopped and disposed before a new one replaces it.
				CleanUpServerConnection().Wait();

				GLog.Info(this, "Create hub connection.");
				CreateServerConnection();

				GLog.Info(this, "Start hub connection.");
				// CreateServerConnection throws on failure, so a failed build or start lands in
				// the catch below.
				_serverConnection?.StartAsync().Wait();

				GLog.Info(this, "Hub could started.");
				// The registration is not awaited, so StartHub returns without waiting for the web
				// API.
				_ = RenewHubRegistration();
				return true;
			}
			catch (Exception ex)
			{
				GLog.Error(this, new CloudNotificationServiceException("could not start server connection", ex));
				// A false result makes CheckAndRestartConnection count the attempt and wait before
				// retrying.
				return false;
			}
		}
		#endregion
	}
}
