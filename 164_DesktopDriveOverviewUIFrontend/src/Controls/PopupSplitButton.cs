/*
 * Defines a WPF control whose template is expected to hold a toggle button named PART_OPENPOPUP
 * and a popup named PART_POPUP. It exposes the popup's content, the button's style and the popup's
 * background (transparent by default) as dependency properties for the template to bind. After the
 * template is applied, the control listens for the toggle's enabled state changing and then
 * unchecks the toggle and closes the popup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Desktop.DriveOverview.UI.Frontend.Controls
{
    public class PopupSplitButton : Control
    {
        public static readonly DependencyProperty PopupContentProperty =
            DependencyProperty.Register(nameof(PopupContent), typeof(object), typeof(PopupSplitButton), new PropertyMetadata(null));

        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        public static readonly DependencyProperty ButtonstyleProperty =
           DependencyProperty.Register(nameof(Buttonstyle), typeof(Style), typeof(PopupSplitButton), new PropertyMetadata(null));

        public Style Buttonstyle
        {
            get { return (Style)GetValue(ButtonstyleProperty); }
            set { SetValue(ButtonstyleProperty, value); }
        }

        public static readonly DependencyProperty PopupBackgroundProperty =
           DependencyProperty.Register(nameof(PopupBackground), typeof(Brush), typeof(PopupSplitButton), new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));

        public Brush PopupBackground
        {
            get { return (Brush)GetValue(PopupBackgroundProperty); }
            set { SetValue(PopupBackgroundProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            // If the template has no such part, or the part is not a ToggleButton, `as` yields
            // null and no handler is attached.
            ToggleButton btn = GetTemplateChild("PART_OPENPOPUP") as ToggleButton;
            if (btn != null)
            {
                btn.IsEnabledChanged += Btn_IsEnabledChanged;
            }
        }

        /// <summary>
        /// Runs on both enabling and disabling, so the toggle and popup are reset either way.
        /// </summary>
        private void Btn_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ToggleButton toggle)
            {
                toggle.IsChecked = false;

                // The popup is looked up on each event rather than stored, and a missing popup is
                // skipped.
                Popup popup = GetTemplateChild("PART_POPUP") as Popup;
                if (popup != null)
                {
                    popup.IsOpen = false;
                }
            }
        }
    }
}
