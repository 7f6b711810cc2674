/*
 * Hosts content together with a busy flag: changing IsBusy raises the bubbling IsBusyChanged
 * routed event, and the control's visibility feeds back into that flag. When the control is hidden
 * while busy, the flag is cleared with SetCurrentValue; when it becomes visible again, the
 * property is re-evaluated so any local or bound value takes effect again. Static Get/Set helpers
 * read and write both properties on any DependencyObject.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Ui.Controls.BusyIndicator
{
    public class BusyIndicator : ContentControl
    {
        /// <summary>
        /// Enabled by default; bindable and also reachable through the static accessors below.
        /// </summary>
        public static readonly DependencyProperty IsBusyIndicatorEnabledProperty =
            DependencyProperty.Register("IsBusyIndicatorEnabled", typeof(bool), typeof(BusyIndicator),
                new PropertyMetadata(true));

        /// <summary>
        /// Defaults to false; every change of the effective value runs OnIsBusyPropertyChanged,
        /// which raises IsBusyChanged.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy",
            typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false, OnIsBusyPropertyChanged));

        /// <summary>
        /// Bubbles, so ancestors of the indicator can handle it as well.
        /// </summary>
        public static readonly RoutedEvent IsBusyChangedEvent = EventManager.RegisterRoutedEvent("IsBusyChanged",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BusyIndicator));

        static BusyIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BusyIndicator),
                new FrameworkPropertyMetadata(typeof(BusyIndicator)));
        }

        public BusyIndicator()
        {
            IsVisibleChanged += OnIsVisibleChanged;
        }

        private void OnIsVisibleChanged(object? sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (!IsVisible)
            {
                if (IsBusy)
                {
                    // SetCurrentValue changes the effective value without replacing a binding or
                    // local value, so the busy state can come back later.
                    SetCurrentValue(IsBusyProperty, false);
                }
            }
            else
            {
                // Drops a current value set while hidden, so IsBusy again reflects its binding or
                // local value; if that differs, IsBusyChanged fires.
                InvalidateProperty(IsBusyProperty);
            }
        }

        public bool IsBusy
        {
            get => (bool) GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        [Bindable(true)]
        public bool IsBusyIndicatorEnabled
        {
            get => (bool) GetValue(IsBusyIndicatorEnabledProperty);
            set => SetValue(IsBusyIndicatorEnabledProperty, value);
        }

        /// <summary>
        /// Routed through AddHandler and RemoveHandler, so handlers here and on ancestors receive
        /// the bubbling event.
        /// </summary>
        public event RoutedEventHandler IsBusyChanged
        {
            add => AddHandler(IsBusyChangedEvent, value);
            remove => RemoveHandler(IsBusyChangedEvent, value);
        }

        public static bool GetIsBusy(DependencyObject element)
        {
            ArgumentNullException.ThrowIfNull(element);
            return (bool) element.GetValue(IsBusyProperty);
        }

        public static bool GetIsBusyIndicatorEnabled(DependencyObject element)
        {
            ArgumentNullException.ThrowIfNull(element);
            return (bool) element.GetValue(IsBusyIndicatorEnabledProperty);
        }

        private static void OnIsBusyPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
        {
            (depObject as BusyIndicator)?.RaiseIsBusyChangedEvent();
        }

        private void RaiseIsBusyChangedEvent()
        {
            var eventArgs = new RoutedEventArgs(IsBusyChangedEvent);
            RaiseEvent(eventArgs);
        }

        public static void SetIsBusy(DependencyObject element, bool isBusy)
        {
            ArgumentNullException.ThrowIfNull(element);
            element.SetValue(IsBusyProperty, isBusy);
        }

        public static void SetIsBusyIndicatorEnabled(DependencyObject element, bool isBusyIndicatorEnabled)
        {
            ArgumentNullException.ThrowIfNull(element);
            element.SetValue(IsBusyIndicatorEnabledProperty, isBusyIndicatorEnabled);
        }
    }
}
