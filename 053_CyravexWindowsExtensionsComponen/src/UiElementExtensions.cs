using C1.WPF.RichTextBox;
using System;
using System.Linq;
using System.Reflection;
using System.Windows;


namespace Cyravex.Windows.Extensions.ComponentOne
{
    /// <summary>
    /// Attaches a callback to a public event of a control, looked up by the event's name at run
    /// time.
    /// </summary>
    public class UiElementExtensions
    {
        /// <summary>
        /// UIElement bzw. FrameworkElement eine Funktion auf ein Ereignis zuweisen
        /// </summary>
        /// <param name="element"></param>
        /// <param name="eventName"></param>
        /// <param name="callbackMethod"></param>
        /// <param name="autoUnregist">falls die registierten Ereignisse mehrfach ausgeführt werden -> auf false setzen</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public static void RegistControlEvent(FrameworkElement element, string eventName, Action<object, EventArgs> callbackMethod, bool autoUnregist = true)
        {
            _ = element ?? throw new System.ArgumentNullException(nameof(element));
            // An empty event name is rejected like null.
            if (string.IsNullOrEmpty(eventName))
            {
                throw new System.ArgumentNullException(nameof(eventName));
            }
            _ = callbackMethod ?? throw new System.ArgumentNullException(nameof(callbackMethod));

            // Matching is exact and case-sensitive; an unknown event name returns silently without
            // registering anything.
            EventInfo? eventInfo = element.GetType().GetEvents().FirstOrDefault(info => info.Name == eventName);
            if (null == eventInfo)
            {
                return;
            }

            // Link-navigation events need a handler of exactly this generic type, so the callback
            // is wrapped to match; every other event gets a handler of its own declared type.
            if (eventInfo.EventHandlerType == typeof(EventHandler<RequestNavigateEventArgs>))
            {
                Cyravex.Windows.UiElementExtensions.RegistEvent(element, eventInfo, new EventHandler<RequestNavigateEventArgs>(callbackMethod.Invoke), autoUnregist);
            }
            else
            {
                Cyravex.Windows.UiElementExtensions.RegistEvent(element, eventInfo, Delegate.CreateDelegate(eventInfo.EventHandlerType!, callbackMethod, typeof(Action<object, EventArgs>).GetMethod(nameof(Action<object, EventArgs>.Invoke))!), autoUnregist);
            }
        }
    }
}
