using System.Windows;

namespace Cyravex.Windows.Controls.Button
{
    /// <summary>
    /// A button showing an icon (any content, e.g. an SvgIcon) in front of its content.
    /// </summary>
    public class IconButton : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            nameof(Icon), typeof(object), typeof(IconButton), new PropertyMetadata(null, OnIconChanged));

        public object Icon
        {
            get => GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        /// <summary>
        /// Without own content the button shows the icon.
        /// </summary>
        private static void OnIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (IconButton)d;
            if (button.Content == null || ReferenceEquals(button.Content, e.OldValue))
            {
                button.Content = e.NewValue;
            }
        }
    }
}
