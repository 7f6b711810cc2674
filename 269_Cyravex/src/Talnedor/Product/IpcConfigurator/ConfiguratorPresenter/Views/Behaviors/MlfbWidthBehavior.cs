/*
 * Sizes a text box to fit a code string. Setting Mlfb on a TextBoxBase registers a text-changed
 * handler. Each text change measures the Mlfb value, not the box's own text, in the box's font
 * size, family and style, then sets the box width to that measured width plus 20.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Cyravex.Windows;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Behaviors
{
    public class MlfbWidthBehavior
    {
        public static readonly DependencyProperty MlfbProperty =
            DependencyProperty.RegisterAttached("Mlfb", typeof(string), typeof(MlfbWidthBehavior),
                new PropertyMetadata(OnRichTextBoxSet));

        public static string GetMlfb(DependencyObject obj)
        {
            return (string)obj.GetValue(MlfbProperty);
        }

        private static void OnRichTextBoxSet(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            var textBox = dependencyObject as TextBoxBase;

            if (textBox == null)
            {
                return;
            }

            textBox.RegistControlEvent(TextBoxBase.TextChangedEvent, () => OnTextChanged(textBox), true);
        }

        private static void OnTextChanged(TextBoxBase textBoxBase)
        {
            if (textBoxBase == null)
            {
                return;
            }

            var text = GetMlfb(textBoxBase);
            // A null or empty Mlfb leaves the width unchanged.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var textDummy = new TextBlock()
            {
                FontSize = textBoxBase.FontSize,
                FontFamily = textBoxBase.FontFamily,
                FontStyle = textBoxBase.FontStyle,
                Text = text
            };

            // Measuring against infinite space makes the TextBlock report its natural width on one
            // line.
            textDummy.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            var desiredSize = textDummy.DesiredSize;

            // Example: a measured width of 130 gives a box width of 150; the 20 is fixed padding
            // on top of the measured text.
            textBoxBase.Width = desiredSize.Width + 20;
        }

        public static void SetMlfb(DependencyObject obj, string value)
        {
            obj.SetValue(MlfbProperty, value);
        }
    }
}
