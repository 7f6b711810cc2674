using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Windows
{
    public static class UiElementExtensions
    {
        #region Constant & Statics

        /// <summary>
        /// Shared by every element registered through this class; entries stay here until the owner
        /// raises Unloaded, so handlers registered with autoUnregist false are never removed from
        /// this list.
        /// </summary>
        private static readonly IList<EventRegistration<FrameworkElement>> UiElementEventDelegate =
            new List<EventRegistration<FrameworkElement>>();

        /// <summary>
        /// Same bookkeeping as the element list, kept separately for FrameworkContentElement owners
        /// because they are not FrameworkElement.
        /// </summary>
        private static readonly IList<EventRegistration<FrameworkContentElement>> ContentElementEventDelegate =
            new List<EventRegistration<FrameworkContentElement>>();

        #endregion

        #region FindType

        /// <summary>
        ///     Finds all of elements of specific class or instance within visual children.
        /// </summary>
        /// <typeparam name="T">The type of visual child.</typeparam>
        /// <param name="parent">The parent visual element.</param>
        /// <returns>A list of visual instances of object.</returns>
        public static IEnumerable<T> FindType<T>(this DependencyObject parent)
        {
            var foundElements = new List<T>();

            return FindType(parent, foundElements, x => true);
        }

        /// <summary>
        ///     Finds all of elements of specific class or instance within visual children.
        /// </summary>
        /// <typeparam name="T">The type of visual child.</typeparam>
        /// <param name="parent">The parent visual element.</param>
        /// <param name="predicate">The predicate used to find the element.</param>
        /// <returns>A list of visual instances of object.</returns>
        public static IEnumerable<T> FindType<T>(this DependencyObject parent, Predicate<T> predicate)
        {
            var foundElements = new List<T>();

            return FindType(parent, foundElements, predicate);
        }

        /// <summary>
        /// Walks the logical tree depth first and appends matches in visit order to the shared
        /// collection. A parent is tested before its descendants, and children that are not
        /// DependencyObject, such as plain strings, can still match T but are not descended into.
        /// </summary>
        private static IEnumerable<T> FindType<T>(this DependencyObject parent, ICollection<T> foundElements, Predicate<T> predicate)
        {
            foreach (object? ele in LogicalTreeHelper.GetChildren(parent))
            {
                if (ele is T typeResult)
                {
                    if (predicate.Invoke(typeResult))
                        foundElements.Add(typeResult);
                }

                // Recursion continues below a node whether or not it matched, so matches nested
                // inside other matches are also returned.
                if (ele is DependencyObject child)
                    FindType(child, foundElements, predicate);
            }

            return foundElements;
        }

        #endregion
        
        /// <summary>
        /// Depth-first search of the logical tree that returns the first UIElement whose Uid equals
        /// the given one, or null if none does. Only UIElement children are descended into, so
        /// elements below a non-UIElement child are never reached.
        /// </summary>
        public static UIElement FindUid(this DependencyObject parent, string uid)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                if (child is UIElement currentElement)
                {
                    if (uid == currentElement.Uid)
                        return currentElement;

                    UIElement childElement = FindUid(currentElement, uid);

                    if (childElement != null)
                        return childElement;
                }
            }

            return null;
        }

        /// <summary>
        ///     Finds a <see cref="ControlTemplate" /> of a <see cref="Control" /> from the global style resource.
        /// </summary>
        /// <param name="fromThisElement">The current <see cref="Control" />, from which the parent definitions are determined.</param>
        /// <returns>A <see cref="ControlTemplate" /> if the element in the parent definition exists, otherwise null.</returns>
        ///  <remarks>
        /// The <see cref="ControlTemplate"/> of the <see cref="fromThisElement"/> has to be applied to the Global.css (Global Style Resources)
        /// </remarks>
        public static ControlTemplate GetDefaultTemplate(this Control fromThisElement)
        {
            // The ancestors are tried in the order GetAncestors yields them, and the first
            // type-keyed application style that has a Template setter wins.
            var ancestors = fromThisElement.GetAncestors();

            foreach (Type type in ancestors)
            {
                // Looks up the implicit style keyed by the type itself in the application
                // resources; this needs Application.Current to be set.
                if (Application.Current.TryFindResource(type) is Style style)
                {
                    // Setters are matched by property name only, so any property called Template
                    // in the style is taken.
                    Setter setter = style.Setters.OfType<Setter>().FirstOrDefault(setter => setter.Property.Name == "Template");
                    if (setter != null)
                        return setter.Value as ControlTemplate;
                }
            }
            return null;
        }

 
        /// <summary>
        ///     Registers an event of a <see cref="FrameworkElement" />.
        /// </summary>
        /// <typeparam name="T">The definition class of the callback method.</typeparam>
        /// <param name="element">The specified element.</param>
        /// <param name="eventName">The name of the event.</param>
        /// <param name="callbackMethod">
        ///     The name of the callback method.<br />
        ///     Callback method header:<br />
        ///     <code>private static void CallbackMethod(object sender, RoutedEventArgs args)</code>
        /// </param>
        public static void RegistControlEvent<T>(FrameworkElement element, string eventName, string callbackMethod)
        {
            ArgumentNullException.ThrowIfNull(element, nameof(element));

            if (string.IsNullOrEmpty(eventName))
            {
                throw new ArgumentNullException(nameof(eventName));
            }

            // This repeats the eventName check, so an empty callbackMethod is not rejected here;
            // it makes GetMethod return null and the method return silently.
            if (string.IsNullOrEmpty(eventName))
            {
                throw new ArgumentNullException(nameof(callbackMethod));
            }

            EventInfo[] events = element.GetType()
                .GetEvents();

            if (!events.Any())
            {
                return;
            }

            EventInfo eventInfo = events.FirstOrDefault(info =>info.Name == eventName);
            if (null == eventInfo)
            {
                return;
            }

            // Only non-public static methods are found, so a public or instance callback is not
            // bound.
            MethodInfo method = typeof(T).GetMethod(callbackMethod, BindingFlags.NonPublic | BindingFlags.Static);
            if (null == method)
            {
                return;
            }

            try
            {
                // A null target gives a static delegate; a signature that does not match the
                // event's handler type throws, and that lands in the catch below.
                var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, null, method);
                eventInfo.AddEventHandler(element, handler);

                var registration = new EventRegistration<FrameworkElement>(element)
                {
                    Event = eventInfo,
                    EventHandler = handler
                };

                UiElementEventDelegate.Add(registration);
                // Unloaded is subscribed again on every registration; each extra subscription runs
                // the cleanup once more, and the later runs find no entries left.
                element.Unloaded += UnregistUiElement;
            }
            catch (Exception ex)
            {
                // Failures are reported through Trace.Assert rather than thrown, so in builds
                // without trace listeners a failed registration passes unnoticed.
                System.Diagnostics.Trace.Assert(false, ex.Message);
            }
        }

        /// <summary>
        ///     Registers an event of a <see cref="FrameworkElement" />.
        /// </summary>
        /// <param name="element">The specified element.</param>
        /// <param name="eventName">The name of the event.</param>
        /// <param name="callbackMethod">
        ///     The callback method.<br />
        ///     Callback method header:<br />
        ///     <code>private static void CallbackMethod(object sender, System.EventArgs args)</code>
        /// </param>
        /// <param name="autoUnregist">
        ///     Automatic unsigning when unloading <see cref="element" />.<br />
        ///     If <code>false</code> there will be no unloading of the <see cref="element" />.
        /// </param>
        public static void RegistControlEvent(this FrameworkElement element, string eventName,
            Action<object, EventArgs> callbackMethod, bool autoUnregist = true)
        {
            ArgumentNullException.ThrowIfNull(element, nameof(element));

            if (string.IsNullOrEmpty(eventName))
            {
                throw new ArgumentNullException(nameof(eventName));
            }

            ArgumentNullException.ThrowIfNull(callbackMethod, nameof(callbackMethod));

            EventInfo eventInfo = element.GetType()
                .GetEvents()
                .FirstOrDefault(info => info.Name == eventName);
            if (null == eventInfo)
            {
                return;
            }

            // The Action is turned into each typed handler through delegate variance on its
            // parameters, so the callback receives the concrete args as EventArgs.
            if (eventInfo.EventHandlerType == typeof(MouseButtonEventHandler))
            {
                RegistEvent(element, eventInfo, new MouseButtonEventHandler(callbackMethod), autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(KeyboardFocusChangedEventHandler))
            {
                RegistEvent(element, eventInfo, new KeyboardFocusChangedEventHandler(callbackMethod), autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(TextChangedEventHandler))
            {
                RegistEvent(element, eventInfo, new TextChangedEventHandler(callbackMethod), autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(ScrollChangedEventHandler))
            {
                RegistEvent(element, eventInfo, new ScrollChangedEventHandler(callbackMethod), autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(SizeChangedEventHandler))
            {
                RegistEvent(element, eventInfo, new SizeChangedEventHandler(callbackMethod), autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(System.Windows.Input.MouseEventHandler))
            {
                RegistEvent(element, eventInfo, new System.Windows.Input.MouseEventHandler(callbackMethod), autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(MouseWheelEventHandler))
            {
                RegistEvent(element, eventInfo, new MouseWheelEventHandler(callbackMethod), autoUnregist);
                return;
            }

            // Any handler type not listed above is bound to the callback through its Invoke
            // method; if that binding is not possible, a RoutedEventHandler is used and a failure
            // only reaches the assert in RegistEvent.
            RegistEvent(element, eventInfo, CreateHandler(eventInfo.EventHandlerType, callbackMethod), autoUnregist);
        }

        /// <summary>
        ///     Registers an event of a <see cref="FrameworkElement" />.
        /// </summary>
        /// <param name="element">The specified element.</param>
        /// <param name="routedEvent">The event information.</param>
        /// <param name="callbackMethod">
        ///     The callback method.
        /// </param>
        /// <param name="autoUnregist">
        ///     Automatic unsigning when unloading <see cref="element" />.<br />
        ///     If <code>false</code> there will be no unloading of the <see cref="element" />.
        /// </param>
        public static void RegistControlEvent(this FrameworkElement element, RoutedEvent routedEvent, Action callbackMethod, bool autoUnregist = true)
        {
            ArgumentNullException.ThrowIfNull(element, nameof(element));
            ArgumentNullException.ThrowIfNull(routedEvent, nameof(routedEvent));
            ArgumentNullException.ThrowIfNull(callbackMethod, nameof(callbackMethod));

            // Only the routed event's Name is used, matched against the CLR event name, so the
            // lookup fails if no CLR wrapper of that name exists on the element type.
            EventInfo eventInfo = element.GetType()
                .GetEvents()
                .FirstOrDefault(info => info.Name == routedEvent.Name);
            if (null == eventInfo)
            {
                return;
            }

            if (eventInfo.EventHandlerType == typeof(MouseButtonEventHandler))
            {
                // Each handler drops sender and args, so the callback cannot tell which element or
                // input raised it.
                RegistEvent(element, eventInfo, new MouseButtonEventHandler((sender, args) => callbackMethod()),
                    autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(KeyboardFocusChangedEventHandler))
            {
                RegistEvent(element, eventInfo,
                    new KeyboardFocusChangedEventHandler((sender, args) => callbackMethod()), autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(TextChangedEventHandler))
            {
                RegistEvent(element, eventInfo, new TextChangedEventHandler((sender, args) => callbackMethod()), autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(ScrollChangedEventHandler))
            {
                RegistEvent(element, eventInfo, new ScrollChangedEventHandler((sender, args) => callbackMethod()),
                    autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(SizeChangedEventHandler))
            {
                RegistEvent(element, eventInfo, new SizeChangedEventHandler((sender, args) => callbackMethod()),
                    autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(System.Windows.Input.MouseEventHandler))
            {
                RegistEvent(element, eventInfo, new System.Windows.Input.MouseEventHandler((sender, args) => callbackMethod()),
                    autoUnregist);
                return;
            }

            if (eventInfo.EventHandlerType == typeof(MouseWheelEventHandler))
            {
                RegistEvent(element, eventInfo, new MouseWheelEventHandler((sender, args) => callbackMethod()),
                    autoUnregist);
                return;
            }

            RegistEvent(element, eventInfo, CreateHandler(eventInfo.EventHandlerType, (sender, args) => callbackMethod()), autoUnregist);
        }

        private static Delegate CreateHandler(Type handlerType, Action<object, EventArgs> callback)
        {
            MethodInfo invoke = typeof(Action<object, EventArgs>).GetMethod(nameof(Action<object, EventArgs>.Invoke));
            return Delegate.CreateDelegate(handlerType, callback, invoke, false) ?? new RoutedEventHandler(callback);
        }

        /// <summary>
        /// Adds the handler and records the registration. With autoUnregist set, every registration
        /// for this element is removed on its first Unloaded.
        /// </summary>
        public static void RegistEvent(FrameworkElement element, EventInfo eventInfo, Delegate handler, bool autoUnregist = true)
        {
            try
            {
                eventInfo.AddEventHandler(element, handler);

                var registration = new EventRegistration<FrameworkElement>(element)
                {
                    Event = eventInfo,
                    EventHandler = handler
                };

                UiElementEventDelegate.Add(registration);

                if (autoUnregist)
                {
                    element.Unloaded += UnregistUiElement;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Assert(false, ex.Message);
            }
        }

        /// <summary>
        ///     Registers an event of a <see cref="FrameworkContentElement" />.
        /// </summary>
        /// <param name="element">The specified element.</param>
        /// <param name="routedEvent">The event information.</param>
        /// <param name="callbackMethod">
        ///     The callback method.
        /// </param>
        /// <param name="autoUnregist">
        ///     Automatic unsigning when unloading <see cref="element" />.<br />
        ///     If <code>false</code> there will be no unloading of the <see cref="element" />.
        /// </param>
        public static void RegistEvent(FrameworkContentElement element, RoutedEvent routedEvent, Action callbackMethod, bool autoUnregist = true)
        {
            ArgumentNullException.ThrowIfNull(element, nameof(element));
            ArgumentNullException.ThrowIfNull(routedEvent, nameof(routedEvent));
            ArgumentNullException.ThrowIfNull(callbackMethod, nameof(callbackMethod));    

            EventInfo eventInfo = element.GetType()
                .GetEvents()
                .FirstOrDefault(info => info.Name == routedEvent.Name);
            if (null == eventInfo)
            {
                return;
            }

            // Content elements get a handler of the event's own type where it can be bound;
            // otherwise a RoutedEventHandler is used and failures are reported only through the assert.
            RegistEvent(element, eventInfo, CreateHandler(eventInfo.EventHandlerType, (sender, args) => callbackMethod()), autoUnregist);
        }

        private static void RegistEvent(FrameworkContentElement element, EventInfo eventInfo, Delegate handler, bool autoUnregist = true)
        {
            try
            {
                eventInfo.AddEventHandler(element, handler);

                var registration = new EventRegistration<FrameworkContentElement>(element)
                {
                    Event = eventInfo,
                    EventHandler = handler
                };

                ContentElementEventDelegate.Add(registration);

                if (autoUnregist) 
                {
                    element.Unloaded += UnregistContentElement;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Assert(false, ex.Message);
            }
        }


        private static void UnregistContentElement(object sender, RoutedEventArgs args)
        {
            var element = sender as FrameworkContentElement;
            ArgumentNullException.ThrowIfNull(element, nameof(sender));

            // The matches are copied with ToList first, because the loop removes items from the
            // list it is filtering.
            IEnumerable<EventRegistration<FrameworkContentElement>> toUnregister =
                ContentElementEventDelegate.Where(item => Equals(item.EventOwner, element)).ToList();

            foreach (var item in toUnregister)
            {
                item.UnregistHandler();
                ContentElementEventDelegate.Remove(item);
            }

            // Removing the handler once means an element loaded again does not clean up again
            // unless it registers again.
            element.Unloaded -= UnregistContentElement;
        }

        private static void UnregistUiElement(object sender, RoutedEventArgs args)
        {
            var frameworkElement = sender as FrameworkElement;
            ArgumentNullException.ThrowIfNull(frameworkElement, nameof(sender));

            // The snapshot is taken before the loop, since removing from the list while
            // enumerating it would throw.
            IEnumerable<EventRegistration<FrameworkElement>> toUnregister =
                UiElementEventDelegate.Where(item => Equals(item.EventOwner, frameworkElement)).ToList();

            foreach (var item in toUnregister)
            {
                item.UnregistHandler();
                UiElementEventDelegate.Remove(item);
            }

            // Only one of possibly several Unloaded subscriptions is removed here; the rest run
            // later and find nothing to remove.
            frameworkElement.Unloaded -= UnregistUiElement;
        }
    }
}
