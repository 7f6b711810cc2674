/*
 * A WPF table cell type for a number and its significant-digit count. Both are dependency
 * properties that bind two-way by default, and the cell's look comes from a default style keyed on
 * this type.
 */
using System.Windows;

namespace Desktop.Common.UI.Controls.SizerTable
{
    /// <summary>
    /// Table cell holding a numeric value shown with the given number of significant digits.
    /// </summary>
    public class TextBoxCell : SizerTableCellBase
    {
        /// <summary>
        /// The NaN default stands for a cell with no value until one is set or bound.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double), typeof(TextBoxCell),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Without a binding the cell uses 3 significant digits; the byte type limits it to 0–255.
        /// </summary>
        public static readonly DependencyProperty SignificanceProperty = DependencyProperty.Register(
            nameof(Significance), typeof(byte), typeof(TextBoxCell),
            new FrameworkPropertyMetadata((byte)3, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        static TextBoxCell()
        {
            // This makes WPF look up the style keyed on TextBoxCell rather than the base cell's
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextBoxCell), new FrameworkPropertyMetadata(typeof(TextBoxCell)));
        }

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public byte Significance
        {
            get => (byte)GetValue(SignificanceProperty);
            set => SetValue(SignificanceProperty, value);
        }
    }
}
