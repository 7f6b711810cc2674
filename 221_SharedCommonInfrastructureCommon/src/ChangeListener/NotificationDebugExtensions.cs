/*
 * Maps notification ids to readable names for the debugger view. It reflects over the public
 * static int fields of every type whose name ends in Notifications, within loaded assemblies whose
 * full name starts with a fixed prefix. The map is cached in a static field. A miss rebuilds the
 * map, which picks up assemblies loaded since the last build, and an id that is still absent
 * yields Unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Shared.Common.Infrastructure.Commons.ChangeListener;

internal static class NotificationDebugExtensions
{
    private static IDictionary<int, string> _definedNotifications;

    public static string FindName(this Notification notification)
    {
        // Comparing with true treats a cache that has not been built yet as a miss.
        if (_definedNotifications?.TryGetValue(notification.NotificationId, out var notificationName) == true)
        {
            return notificationName;
        }

        // Every lookup of an unknown id repeats the full assembly scan.
        _definedNotifications = CollectDefinedNotifications();

        if (_definedNotifications.TryGetValue(notification.NotificationId, out notificationName))
        {
            return notificationName;
        }

        return "Unknown";
    }

    private static Dictionary<int, string> CollectDefinedNotifications()
    {
        var notifications = new Dictionary<int, string>();
        var notificationTypes = AppDomain.CurrentDomain.GetAssemblies()
                                         .Where(assembly => assembly.FullName?.StartsWith("Siemens.Sizer") == true)
                                         .SelectMany(assembly => assembly.GetTypes())
                                         .Where(type => type.Name.EndsWith("Notifications"))
                                         .ToHashSet();

        foreach (var notificationType in notificationTypes)
        {
            var fields = notificationType.GetFields(BindingFlags.Static | BindingFlags.Public);

            foreach (var field in fields)
            {
                var fieldValue = field.GetValue(null);
                if (fieldValue is not int intVal)
                {
                    continue;
                }

                if (notifications.ContainsKey(intVal))
                {
                    // An id defined by two or more fields keeps the collision marker instead of
                    // any one field's name.
                    notifications[intVal] = "ID collision";
                    continue;
                }

                notifications.Add(intVal, $"{notificationType.Name}.{field.Name}");
            }
        }

        return notifications;
    }
}
