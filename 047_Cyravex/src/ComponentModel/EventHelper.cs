using System.Reflection;

namespace Cyravex.ComponentModel
{
    /// <summary>
    /// Reads the delegate currently attached to an event of an object (the event's backing field).
    /// </summary>
    public static class EventHelper
    {
        public static T GetEventHandler<T>(object source, string eventName) where T : Delegate
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            for (var type = source.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null && typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    return field.GetValue(source) as T;
                }
            }

            return null;
        }
    }
}
