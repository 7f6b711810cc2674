/*
 * Shows a single cable with an optional length label, text and drag chain icon, laid out from a
 * set of dependency properties. Each property is registered with its own change callback, and
 * every callback calls UpdateCable. UpdateCable recomputes the whole display from the current
 * values rather than applying only the changed one. The callbacks fire only when a value actually
 * changes, so the named elements keep their markup state until the first property is set away from
 * its default. The cabinet background brush and the mounting component offset come from
 * CableLayoutSettings.
 */
using Desktop.Cable.UI.Frontend.Common;
using Siemens.Sizer.Significance;
using System.Windows;

namespace Desktop.Cable.UI.Frontend.CableConfigurationControls
{
    /// <summary>
    /// Basic Cable control
    /// </summary>
    public partial class BasicCableControl : System.Windows.Controls.UserControl
    {
        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        public BasicCableControl()
        {
            // Builds the markup's named elements (TheContent, TheCableLength, TheCableText,
            // TheDragChain). Everything below that touches them depends on this running first.
            InitializeComponent();

            // Points bindings inside TheContent at this control itself, so that markup resolves
            // against the control's own dependency properties and does not inherit the host's data
            // context.
            TheContent.DataContext = this;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Property CableConnectionColorTypeProperty
        /// </summary>
        public static readonly DependencyProperty CableConnectionColorTypeProperty =
            DependencyProperty.Register(nameof(CableConnectionColorType), typeof(CableConnectionColorType),
                typeof(BasicCableControl),
                new PropertyMetadata(CableConnectionColorType.ConnectionColorUndefined,
                    CableConnectionTypePropertyChangedCallback));

        /// <summary>
        /// Get/set
        /// Property CableConnectionColorType
        /// </summary>
        public CableConnectionColorType CableConnectionColorType
        {
            // The getter only unboxes what the dependency property system holds. Setting through
            // SetValue is what lets the system compare old and new values and raise the change
            // callback.
            get => (CableConnectionColorType)GetValue(CableConnectionColorTypeProperty);
            set => SetValue(CableConnectionColorTypeProperty, value);
        }

        /// <summary>
        /// Event changed callback method.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void CableConnectionTypePropertyChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by all instances, so the owning control arrives as
            // d and the type check recovers it. It runs only when the effective value changes, so
            // assigning the same value again does not redraw.
            if (d is BasicCableControl control)
            {
                control.UpdateCable();
            }
        }

        /// <summary>
        /// Property UseCustomCableProperty
        /// </summary>
        public static readonly DependencyProperty UseCustomCableProperty =
            DependencyProperty.Register(nameof(UseCustomCable), typeof(bool), typeof(BasicCableControl),
                new PropertyMetadata(false, UseCustomCablePropertyChangedCallback));

        /// <summary>
        /// Get/set
        /// Property UseCustomCable
        /// </summary>
        public bool UseCustomCable
        {
            get => (bool)GetValue(UseCustomCableProperty);
            set => SetValue(UseCustomCableProperty, value);
        }

        /// <summary>
        /// Event changed callback method.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void UseCustomCablePropertyChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is BasicCableControl control)
            {
                control.UpdateCable();
            }
        }

        /// <summary>
        /// Cable length from SmB
        /// </summary>
        public static readonly DependencyProperty CableLengthProperty =
            DependencyProperty.Register(nameof(CableLength), typeof(SZDouble?), typeof(BasicCableControl),
                new PropertyMetadata(null, CableLengthPropertyChangedCallback));

        /// <summary>
        /// Get/set
        /// Property CableLength
        /// </summary>
        public SZDouble? CableLength
        {
            // Null means no length is known. UpdateCable then leaves the label empty and collapses
            // it.
            get => (SZDouble?)GetValue(CableLengthProperty);
            set => SetValue(CableLengthProperty, value);
        }

        /// <summary>
        /// Event changed callback method.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void CableLengthPropertyChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is BasicCableControl control)
            {
                control.UpdateCable();
            }
        }

        /// <summary>
        /// Cable text
        /// </summary>
        public static readonly DependencyProperty CableTextProperty =
            DependencyProperty.Register(nameof(CableText), typeof(string), typeof(BasicCableControl),
                new PropertyMetadata(string.Empty, CableTextPropertyChangedCallback));

        /// <summary>
        /// Get/set
        /// Property CableText
        /// </summary>
        public string CableText
        {
            // Defaults to an empty string. UpdateCable collapses the text element for both null
            // and empty, so either one hides it.
            get => (string)GetValue(CableTextProperty);
            set => SetValue(CableTextProperty, value);
        }

        /// <summary>
        /// Event changed callback method.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void CableTextPropertyChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is BasicCableControl control)
            {
                control.UpdateCable();
            }
        }

        /// <summary>
        /// ShowCableChain
        /// </summary>
        public static readonly DependencyProperty ShowCableChainProperty =
            DependencyProperty.Register(nameof(ShowCableChain), typeof(bool), typeof(BasicCableControl),
                new PropertyMetadata(false, ShowCableChainPropertyChangedCallback));

        /// <summary>
        /// Get/set
        /// Property ShowCableChain
        /// </summary>
        public bool ShowCableChain
        {
            get => (bool)GetValue(ShowCableChainProperty);
            set => SetValue(ShowCableChainProperty, value);
        }

        /// <summary>
        /// Event changed callback method.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void ShowCableChainPropertyChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is BasicCableControl control)
            {
                control.UpdateCable();
            }
        }

        /// <summary>
        /// IsInsideCabinetProperty
        /// For background color change
        /// </summary>
        public static readonly DependencyProperty IsInsideCabinetProperty =
            DependencyProperty.Register(nameof(IsInsideCabinet), typeof(bool), typeof(BasicCableControl),
                new PropertyMetadata(false, CableIsInsideCabinetPropertyChangedCallback));

        /// <summary>
        /// Get/set
        /// Property IsInsideCabinet
        /// </summary>
        public bool IsInsideCabinet
        {
            // Its only effect in UpdateCable is switching the length and text backgrounds to the
            // cabinet area brush.
            get => (bool)GetValue(IsInsideCabinetProperty);
            set => SetValue(IsInsideCabinetProperty, value);
        }

        /// <summary>
        /// Event changed callback method.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void CableIsInsideCabinetPropertyChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is BasicCableControl control)
            {
                control.UpdateCable();
            }
        }

        /// <summary>
        /// ThroughCabinetWallProperty to check if the mounting component is also shown
        /// In Case of Ship Plug in, Ship Plug out
        /// </summary>
        public static readonly DependencyProperty ThroughCabinetWallProperty =
            DependencyProperty.Register(nameof(ThroughCabinetWall), typeof(bool), typeof(BasicCableControl),
                new PropertyMetadata(false, CableThroughCabinetWallPropertyChangedCallback));

        /// <summary>
        /// Get/set
        /// Property ThroughCabinetWall
        /// </summary>
        public bool ThroughCabinetWall
        {
            // When true, UpdateCable shifts the content right by the mounting component offset,
            // which leaves room beside the cabinet wall.
            get => (bool)GetValue(ThroughCabinetWallProperty);
            set => SetValue(ThroughCabinetWallProperty, value);
        }

        /// <summary>
        /// Event changed callback method.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void CableThroughCabinetWallPropertyChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is BasicCableControl control)
            {
                control.UpdateCable();
            }
        }

        /// <summary>
        /// Update the cable display
        /// </summary>
        private void UpdateCable()
        {
            // Clears the label first so that a previous length does not linger once CableLength is
            // set back to null.
            TheCableLength.Text = string.Empty;

            if (CableLength != null)
            {
                // The first Value unwraps the nullable and the second reads the number inside
                // SZDouble. The format "0.##" keeps at most two decimals and drops trailing zeros,
                // so 1.236 gives "1.24 m" and 12.0 gives "12 m", using the current culture's
                // decimal separator.
                var length = CableLength.Value.Value.ToString("0.##");
                TheCableLength.Text = length + " m";
            }

            TheCableLength.Visibility =
                CableLength != null ? Visibility.Visible : Visibility.Collapsed;

            // Visibility depends only on whether CableText has content; this method never assigns
            // the element's text.
            TheCableText.Visibility = string.IsNullOrEmpty(CableText)
                ? Visibility.Collapsed
                : Visibility.Visible;

            // The drag chain element is shown or collapsed purely from ShowCableChain, independent
            // of the length and text.
            TheDragChain.Visibility =
                ShowCableChain ? Visibility.Visible : Visibility.Collapsed;

            // Reset to white on every call so that the length label drops the cabinet colour when
            // IsInsideCabinet becomes false.
            TheCableLength.Background = System.Windows.Media.Brushes.White;
            if (IsInsideCabinet)
            {
                TheCableLength.Background = CableLayoutSettings.BgBrush4CCabinetArea;
                TheCableText.Background = CableLayoutSettings.BgBrush4CCabinetArea;
            }

            // A left margin of 5 always applies. Through a cabinet wall it grows by
            // MountingComponentOffset, which CableLayoutSettings sets to ConnectorSize, giving 5 +
            // 10 = 15. Top, right and bottom stay 0.
            var margin = 5;
            TheContent.Margin = new Thickness(margin, 0, 0, 0);
            if (ThroughCabinetWall)
            {
                TheContent.Margin = new Thickness(margin + CableLayoutSettings.MountingComponentOffset, 0, 0, 0);
            }
        }

        #endregion Properties
    }
}
