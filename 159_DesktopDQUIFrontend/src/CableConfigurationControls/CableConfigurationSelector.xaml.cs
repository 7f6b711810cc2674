/*
 * A WPF user control that shows the current cable configuration option and an expander listing the
 * alternatives. Its dependency properties carry two image ids, the selected option and the item
 * source, and any change of the selected option collapses the expander. The list inside the
 * expander is enabled as soon as it expands, but it is disabled only after the closing animation
 * completes, so it stays usable while it collapses. Mouse wheel input over the list is re-raised
 * on an ancestor, so scrolling reaches the surrounding container instead of stopping at the list.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
 
using Shared.DQ.DomainModel.Enums;

namespace Desktop.DQ.UI.Frontend.CableConfigurationControls
{
    public partial class CableConfigurationSelector : UserControl
    {
        public static readonly DependencyProperty MotorEndImageIdProperty = DependencyProperty.Register(nameof(MotorEndImageId), typeof(string), typeof(CableConfigurationSelector), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ModuleEndImageIdProperty = DependencyProperty.Register(nameof(ModuleEndImageId), typeof(string), typeof(CableConfigurationSelector), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty CableConfigurationOptionProperty = DependencyProperty.Register(nameof(SelectedCableConfigurationOption), typeof(CableConfigurationOptions), typeof(CableConfigurationSelector), new PropertyMetadata(default(CableConfigurationOptions), OnSelectedItemChanged));
        /// <summary>
        /// The default collection is created once, with the metadata, so every selector that leaves
        /// Items unset shares that same instance.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register(nameof(Items), typeof(IEnumerable), typeof(CableConfigurationSelector), new PropertyMetadata(new ObservableCollection<CableConfigurationOptions>()));

        public string MotorEndImageId
        {
            get { return (string)GetValue(MotorEndImageIdProperty); }
            set { SetValue(MotorEndImageIdProperty, value); }
        }

        public string ModuleEndImageId
        {
            get { return (string)GetValue(ModuleEndImageIdProperty); }
            set { SetValue(ModuleEndImageIdProperty, value); }
        }

        public CableConfigurationOptions SelectedCableConfigurationOption
        {
            get { return (CableConfigurationOptions)GetValue(CableConfigurationOptionProperty); }
            set { SetValue(CableConfigurationOptionProperty, value); }
        }

        public IEnumerable Items
        {
            get { return (IEnumerable)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// WPF calls this only when SelectedCableConfigurationOption actually changes value, so
        /// picking the option that is already selected leaves the expander open.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is CableConfigurationSelector cableConfigurationDetails)
            {
                cableConfigurationDetails.AlternativesExpander.IsExpanded = false; // Close available cables list on cable configuration changed
            }
        }

        public CableConfigurationSelector()
        {
            InitializeComponent();

            // This only enables the list; disabling waits for Closing_Completed.
            this.AlternativesExpander.Expanded += (sender, e) => { AvailableItems.IsEnabled = true; };
        }

        /// <summary>
        /// The original event is marked handled so the list does not consume it. A fresh
        /// MouseWheelEvent with the same device, timestamp and delta is then raised from the
        /// sender, so that an outer container can scroll.
        /// </summary>
        private void AvailableItems_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
                e.Handled = true;
                var wheelEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                {
                    RoutedEvent = MouseWheelEvent,
                    Source = sender
                };

                // This goes two levels up the logical tree. If either parent is missing or has the
                // wrong type, the event is dropped, although it is still marked handled.
                var parent = (((Control)sender).Parent as FrameworkElement)?.Parent as UIElement;
                parent?.RaiseEvent(wheelEvent);
            }
        }

        private void Opening_Completed(object sender, EventArgs e)
        {
            // Moves keyboard focus into the list once it is open, so it can be used with the
            // keyboard straight away.
            AvailableItems.Focus();
        }

        private void Closing_Completed(object sender, EventArgs e)
        {
            // The expander may have been reopened before the close finished. In that case the list
            // keeps its enabled state.
            if (!AlternativesExpander.IsExpanded)
            {
                AvailableItems.IsEnabled = false;
            }
        }

        /// <summary>
        /// Clicking the selected item toggles the alternatives list open or closed.
        /// </summary>
        private void SelectedItemMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AlternativesExpander.IsExpanded = !AlternativesExpander.IsExpanded;
        }
    }
}
