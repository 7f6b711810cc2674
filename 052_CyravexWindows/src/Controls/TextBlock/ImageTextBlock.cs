using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Controls.TextBlock
{
    /// <summary>
    /// A text with an image beside it; <see cref="TextBlockImageConverter"/> turns the Image (an image source or
    /// any other content) into what the template shows, at ImageHeight.
    /// </summary>
    public class ImageTextBlock : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(ImageTextBlock), new PropertyMetadata(null));

        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register(
            nameof(Image), typeof(object), typeof(ImageTextBlock), new PropertyMetadata(null));

        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register(
            nameof(ImageHeight), typeof(double), typeof(ImageTextBlock), new PropertyMetadata(16d));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public object Image
        {
            get => GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public double ImageHeight
        {
            get => (double)GetValue(ImageHeightProperty);
            set => SetValue(ImageHeightProperty, value);
        }
    }
}
