/*
 * Wraps a typed callback and an optional filter for one push type. Notify deserializes the raw
 * JSON case-insensitively into TPush. It then calls the callback only when the push's Type string
 * equals TPush's full name and the filter accepts it. Dispose clears both delegates, which turns
 * Notify into a no-op. HasNotifyAction compares delegates so that callers can find observers by
 * their action.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;


namespace Cyravex.SelectionTool.Platform.CloudNotification.Models
{
	/// <inheritdoc />
	public class NotificationObserver<TPush> : INotificationObserver, IDisposable where TPush : Push
	{
		#region Constructor
		//  Initializes a new instance of the <see cref="NotificationObserver"/> class.
		public NotificationObserver(Action<TPush> notifyAction, Func<TPush, bool> pushFilter = null)
		{
			NotifyAction = notifyAction;
			// With no filter given, every push of the matching type is accepted.
			pushFilter ??= (TPush _) => true;

			PushFilter = pushFilter;
		}
		#endregion

		#region Properties
		public Func<TPush, bool> PushFilter { get; private set; }

		public Action<TPush> NotifyAction { get; protected set; }
		#endregion


		#region INotificationObserver-Implementations
		/// <inheritdoc />
		public void Dispose()
		{
			NotifyAction = null;
			PushFilter = null;
		}

		/// <inheritdoc />
		public bool HasNotifyAction(object notifyAction)
		{
			if (notifyAction == null)
			{
				return false;
			}

			return NotifyAction != null && NotifyAction.Equals(notifyAction);
		}

		/// <inheritdoc />
		public virtual void Notify(JsonElement pushObject)
		{
			if (PushFilter == null || NotifyAction == null)
			{
				return;
			}

			JsonSerializerOptions jsonSerializerOptions = new()
			{
				PropertyNameCaseInsensitive = true
			};
			// Deserialization happens once per observer for each incoming message.
			TPush push = JsonSerializer.Deserialize<TPush>(pushObject.GetRawText(), jsonSerializerOptions);
			if (push == null)
			{
				return;
			}

			// If the JSON has no "type", Type keeps the value set by Push's constructor, which is
			// TPush's full name, so the check passes. A derived push type will not reach an
			// observer of its base type.
			if (push.Type == typeof(TPush).FullName && PushFilter(push))
			{
				NotifyAction(push);
			}
		}
		#endregion
	}
}
