/*
 * Draws a cable connector whose border colour follows CableConnectionColorType and whose fill
 * shows whether the connection is selected. Changing the colour type repaints both border and
 * fill, because the selected fill reuses the colour brush. Changing the selection repaints only
 * the fill. Until either property moves off its default, the connector keeps its markup
 * appearance.
 */
using Desktop.Cable.UI.Frontend.Common;
using System.Windows;

namespace Desktop.Cable.UI.Frontend.CableConfigurationControls
{
    /// <summary>
    /// Cable connector control
    /// </summary>
    public partial class CableConnectorControl : System.Windows.Controls.UserControl
    {
        public CableConnectorControl()
        {
            // Creates the named TheConnector element that both update methods write to.
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Property IsConnectionSelectedProperty
        /// </summary>
        public static readonly DependencyProperty IsConnectionSelectedProperty =
            DependencyProperty.Register(nameof(IsConnectionSelected), typeof(bool), typeof(CableConnectorControl),
                new PropertyMetadata(false, IsConnectionSelectedPropertyChangedCallback));

        /// <summary>
        /// Get/set
        /// Property IsConnectionSelected
        /// </summary>
        public bool IsConnectionSelected
        {
            get => (bool)GetValue(IsConnectionSelectedProperty);
            set => SetValue(IsConnectionSelectedProperty, value);
        }

        /// <summary>
        /// Event changed callback method.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void IsConnectionSelectedPropertyChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Selection affects only the fill, so the border keeps whatever colour it already has.
            if (d is CableConnectorControl control)
            {
                control.UpdateConnectorBackground();
            }
        }

        /// <summary>
        /// Property CableConnectionColorTypeProperty
        /// </summary>
        public static readonly DependencyProperty CableConnectionColorTypeProperty =
            DependencyProperty.Register(nameof(CableConnectionColorType), typeof(CableConnectionColorType),
                typeof(CableConnectorControl),
                new PropertyMetadata(CableConnectionColorType.ConnectionColorUndefined,
                    CableConnectionTypePropertyChangedCallback));

        /// <summary>
        /// Get/set
        /// Property CableConnectionColorType
        /// </summary>
        public CableConnectionColorType CableConnectionColorType
        {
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
            if (d is CableConnectorControl control)
            {
                // Border first, then fill. A selected connector is filled with the same colour
                // brush, so a new colour type must also repaint the fill, or the fill would keep
                // the old colour.
                control.UpdateConnectorColor();
                control.UpdateConnectorBackground();
            }
        }

        /// <summary>
        /// Update Cable connection color
        /// </summary>
        private void UpdateConnectorColor()
        {
            // The border brush comes from GetBrush on the current enum value.
            TheConnector.BorderBrush = CableConnectionColorType.GetBrush();
        }

        /// <summary>
        /// Update Connector background
        /// </summary>
        private void UpdateConnectorBackground()
        {
            // When selected, the connector is filled with the connection's colour brush. When not
            // selected it is Transparent, so only the coloured border shows.
            TheConnector.Background = IsConnectionSelected ? CableConnectionColorType.GetBrush() : System.Windows.Media.Brushes.Transparent;
        }

        #endregion Properties
    }
}
