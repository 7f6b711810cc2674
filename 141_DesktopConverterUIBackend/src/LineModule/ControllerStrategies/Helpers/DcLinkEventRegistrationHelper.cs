using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Helpers
{
   /// <summary>
   /// Subscribes a notifiable to DC-link notifications and to those of its braking modules, and
   /// follows braking modules as they are created or removed so their subscriptions stay in step.
   /// </summary>
   public sealed class DcLinkEventRegistrationHelper
   {
      private readonly IChangeObserver _changeObserver;
      private readonly IReadOnlyDCLink _dcLink;
      private readonly IChangeNotifiable _notifiable;
      
      // Notifications for the DC-Link. Some may not even be of relevance anymore but it is not trivial to check
      // and since event registration does not really have any harmful side effects they are all kept (Just as it was before).
      private readonly HashSet<int> _dcLinkNotifications = new HashSet<int>
      {
         // Nr.3 Infeed has changed
         80018,
         // Nr.5 UDvSize: Slot has changed
         80001,
         // Nr.7 UDvSize: Configuration has changed
         80028,
         // Nr. 8 CommonDimSpecs:Count or unit of assigned Braking Modules changed.
         80039
      };
      
      /// <summary>
      /// This id is matched literally in HandleBrakingModuleCreationOrRemoval; both places must be
      /// changed together.
      /// </summary>
      private readonly HashSet<int> _brakingModuleCreatedOrRemovedNotification = new HashSet<int>
      {
         // Nr. 36 Braking module created or removed
         80021
      };
      
      private readonly HashSet<int> _brakingModuleNotifications = new HashSet<int>
      {
         // Nr. 37 Braking module setting changed
         81000
      };
      
      public DcLinkEventRegistrationHelper(IChangeObserver changeObserver, IReadOnlyDCLink dcLink, IChangeNotifiable notifiable)
      {
         _changeObserver = changeObserver;
         _dcLink = dcLink;
         _notifiable = notifiable;
      }

      public void RegisterForRelevantDcLinkEvents()
      {
         // A null DC link means no subscriptions at all; nothing throws.
         if (_dcLink is null)
         {
            return;
         }

         _changeObserver.Register(_notifiable, _dcLink.Id, _dcLinkNotifications);
      }

      public void RegisterForRelevantDcLinkAndBrakingModuleEvents()
      {
         if (_dcLink is null)
         {
            return;
         }

         // Only this variant listens for braking-module creation and removal. Without it,
         // HandleBrakingModuleCreationOrRemoval never sees such notifications for this DC link.
         _changeObserver.Register(_notifiable, _dcLink.Id,
                                  _dcLinkNotifications.Union(_brakingModuleCreatedOrRemovedNotification).ToHashSet());

         foreach (var brakingModule in _dcLink.GetBrakingModules())
         {
            RegisterForRelevantBrakingModuleEvents(brakingModule);
         }
      }

      public void HandleBrakingModuleCreationOrRemoval(IEnumerable<OccurredNotifications> notifications)
      {
         // Fast exit when no batch holds a braking-module creation or removal. An empty sequence
         // also exits here.
         if (notifications.All(x => !x.GetNotificationIds().Contains(80021)))
         {
            return;
         }

         var relevantNotifications = notifications
                                     .SelectMany(x => x.GetNotifications())
                                     .Where(y => y.NotificationId == 80021);

         // One notification may report both a created and a removed object. Both handlers run; creation
         // registers every created object, removal acts only on the first removed one.
         foreach (var notification in relevantNotifications)
         {
            HandleBrakingModuleCreation(notification);
            HandleBrakingModuleRemoval(notification);
         }
      }

      private void HandleBrakingModuleCreation(Notification notification)
      {
         // Every created object in each notification is registered.
         var changedObjects =
            notification.AdditionalInfo?.ObjectExistenceChanges.Where(x => x.ChangeType == ObjectChangeType.Created);

         if (changedObjects is null)
         {
            return;
         }

         foreach (var changedObject in changedObjects)
         {
            _changeObserver.Register(_notifiable, changedObject.ChangedObjectId, _brakingModuleNotifications);
         }
      }

      private void HandleBrakingModuleRemoval(Notification notification)
      {
         var changedObject =
            notification.AdditionalInfo?.ObjectExistenceChanges.FirstOrDefault(x => x.ChangeType == ObjectChangeType.Deleted);

         if (changedObject is null)
         {
            return;
         }

         // Drops every subscription the notifiable holds for the removed object id, not just the
         // settings-change notification.
         _changeObserver.UnRegister(_notifiable, changedObject.ChangedObjectId);
      }
      
      private void RegisterForRelevantBrakingModuleEvents(IReadOnlyBrakingModule brakingModule)
      {
         if (brakingModule is null)
         {
            return;
         }

         _changeObserver.Register(_notifiable, brakingModule.Id, _brakingModuleNotifications);
      }
   }
}
