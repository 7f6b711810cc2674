using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Desktop.Common.UI.AttachedBehaviors
{
    /// <summary>
    ///     Attached property used to handle the prevent key action for example for the Text Control
    ///     Sample for usage:
    ///     1. WorkspaceExplorerName control
    ///     We will use isenabled and disable key properties in xaml. Which will call onenabled changed event upon setting
    ///     weather to handle prewiewkeydown(keydown event(delete))
    ///     <TextBox
    ///     AttachedBehaviors:PreventKeyActionBehaviour.IsEnabled = "{Binding IsEnabled,
    ///     Mode=OneWay}"
    ///     AttachedBehaviors:PreventKeyActionBehaviour.DisableKey = "Delete" />
    ///     In Control we will check disable key is same as the current key and make the event handled to true.
    ///     private void Control_PreviewKeyDown(object sender, KeyEventArgs e)
    ///     {
    ///     DependencyObject control = sender as DependencyObject;
    ///     if (control != null)
    ///     e.Handled = control.GetValue(DisableKeyProperty) == e.Key;
    ///     }
    /// </summary>

    public static class PreventKeyActionBehaviour
    {
        public static readonly DependencyProperty
            IsEnabledProperty = DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(PreventKeyActionBehaviour),
                new PropertyMetadata(false, OnEnabledChanged));

        /// <summary>
        /// With the default F24, only F24 is suppressed until DisableKey is set.
        /// </summary>
        public static readonly DependencyProperty
            DisableKeyProperty = DependencyProperty.RegisterAttached("DisableKey", typeof(Key), typeof(PreventKeyActionBehaviour),
                new PropertyMetadata(Key.F24));

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        public static Key GetDisableKey(DependencyObject obj)
        {
            return (Key)obj.GetValue(DisableKeyProperty);
        }

        public static void SetDisableKey(DependencyObject obj, Key value)
        {
            obj.SetValue(DisableKeyProperty, value);
        }

        /// <summary>
        /// Only Control instances get the handler. On any other DependencyObject, IsEnabled has no
        /// effect.
        /// </summary>
        private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Control control && e.NewValue is bool isEnabled)
            {
                if (isEnabled)
                {
                    control.PreviewKeyDown += Control_PreviewKeyDown;
                }
                else
                {
                    control.PreviewKeyDown -= Control_PreviewKeyDown;
                }
            }
        }

        /// <summary>
        /// DisableKey is read on every key press, so changing it takes effect without toggling
        /// IsEnabled.
        /// </summary>
        private static void Control_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is DependencyObject control)
            {
                // Handling the tunnelling PreviewKeyDown also stops KeyDown, so the control does
                // not react to that key. Assigning false for other keys cannot undo an earlier
                // handler, since this handler is not called for events already handled.
                e.Handled = (Key)control.GetValue(DisableKeyProperty) == e.Key;
            }
        }
    }
}
