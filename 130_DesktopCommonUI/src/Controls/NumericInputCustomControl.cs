// Numeric input field that 102's supply views and 183's dimensioning views place by name (the class was missing).
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Controls
{
    /// <summary>
    /// Lookless input of one numeric value (two-way bindable, NaN while empty); its look comes from the default style
    /// keyed on this type.
    /// </summary>
    public class NumericInputCustomControl : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double), typeof(NumericInputCustomControl),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        static NumericInputCustomControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericInputCustomControl), new FrameworkPropertyMetadata(typeof(NumericInputCustomControl)));
        }

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
    }
}
