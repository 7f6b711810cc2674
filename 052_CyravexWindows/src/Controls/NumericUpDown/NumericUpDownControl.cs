/*
 * Number entry made of a TextBox and two repeat buttons. NummericValue holds the number as
 * invariant-culture text, and the text box mirrors it. Typed text is committed on Enter or when
 * focus leaves the box, and a button click commits the current value plus or minus StepSize.
 * Commit clamps and rounds the number, writes the result back into the box, and raises
 * NummericValueChanged only when the resulting text differs from the stored one.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Cyravex.Windows.Controls.NumericUpDown
{
    /// <summary>
    /// Called with the committed value (as text) of a <see cref="NumericUpDownControl"/>.
    /// </summary>
    public delegate void NummericValueChangedEventHandler(object sender, string nummericValue);

    /// <summary>
    /// Number input with up and down buttons. The value is kept as text (NummericValue, invariant culture) and
    /// is committed, clamped to Minimum..Maximum and rounded to DecimalPlaces, on Enter, on leaving the box and
    /// on each button step; every commit that changes it raises NummericValueChanged.
    /// </summary>
    public class NumericUpDownControl : UserControl
    {
        /// <summary>
        /// Binds two-way by default, so a binding receives committed values. Setting the property
        /// from outside only updates the box text and raises no NummericValueChanged.
        /// </summary>
        public static readonly DependencyProperty NummericValueProperty = DependencyProperty.Register(
            nameof(NummericValue), typeof(string), typeof(NumericUpDownControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnNummericValueChanged));

        /// <summary>
        /// The defaults span the whole double range, so unless bounds are set only rounding
        /// applies.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            nameof(Minimum), typeof(double), typeof(NumericUpDownControl), new PropertyMetadata(double.MinValue));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            nameof(Maximum), typeof(double), typeof(NumericUpDownControl), new PropertyMetadata(double.MaxValue));

        public static readonly DependencyProperty StepSizeProperty = DependencyProperty.Register(
            nameof(StepSize), typeof(double), typeof(NumericUpDownControl), new PropertyMetadata(1d));

        /// <summary>
        /// Number of decimal digits to round to; Commit limits it to 0 through 15, the range that
        /// Math.Round accepts.
        /// </summary>
        public static readonly DependencyProperty DecimalPlacesProperty = DependencyProperty.Register(
            nameof(DecimalPlaces), typeof(int), typeof(NumericUpDownControl), new PropertyMetadata(0));

        public static readonly DependencyProperty NumericUpDownStyleProperty = DependencyProperty.Register(
            nameof(NumericUpDownStyle), typeof(NumericUpDownStyles), typeof(NumericUpDownControl),
            new PropertyMetadata(NumericUpDownStyles.Normal));

        private readonly TextBox _textBox = new() { VerticalContentAlignment = VerticalAlignment.Center };

        public NumericUpDownControl()
        {
            // The buttons take no focus, so a click leaves keyboard focus where it is; a step
            // therefore starts from NummericValue, not from uncommitted text in the box.
            var up = new RepeatButton { Content = "\u25B2", FontSize = 7, Focusable = false };
            var down = new RepeatButton { Content = "\u25BC", FontSize = 7, Focusable = false };
            // A RepeatButton keeps raising Click while it is held down, so holding a button keeps
            // stepping.
            up.Click += (_, _) => Step(1);
            down.Click += (_, _) => Step(-1);
            _textBox.KeyDown += (_, e) =>
            {
                if (e.Key == Key.Enter || e.Key == Key.Return)
                {
                    Commit(_textBox.Text);
                }
            };
            // Leaving the box also commits, so a value typed without pressing Enter is kept.
            _textBox.LostKeyboardFocus += (_, _) => Commit(_textBox.Text);

            var buttons = new UniformGrid { Rows = 2, Columns = 1 };
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            var grid = new Grid();
            // The text box fills the remaining width, and the button column is only as wide as its
            // content.
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetColumn(buttons, 1);
            grid.Children.Add(_textBox);
            grid.Children.Add(buttons);
            Content = grid;
        }

        public event NummericValueChangedEventHandler NummericValueChanged;

        public string NummericValue
        {
            get => (string)GetValue(NummericValueProperty);
            set => SetValue(NummericValueProperty, value);
        }

        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public double StepSize
        {
            get => (double)GetValue(StepSizeProperty);
            set => SetValue(StepSizeProperty, value);
        }

        public int DecimalPlaces
        {
            get => (int)GetValue(DecimalPlacesProperty);
            set => SetValue(DecimalPlacesProperty, value);
        }

        public NumericUpDownStyles NumericUpDownStyle
        {
            get => (NumericUpDownStyles)GetValue(NumericUpDownStyleProperty);
            set => SetValue(NumericUpDownStyleProperty, value);
        }

        private static void OnNummericValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NumericUpDownControl)d;
            // The new value is shown as it is, without parsing or clamping, so an invalid value
            // set from outside stays in the box until the next commit.
            control._textBox.Text = (string)e.NewValue;
        }

        private void Step(int direction)
        {
            // With no valid current value, the step starts from 0, or from Minimum if that is
            // higher. Example: empty value, Minimum 5, StepSize 1, pressing up gives 6.
            var current = TryParse(NummericValue, out var value) ? value : Math.Max(Minimum, 0);
            Commit((current + direction * StepSize).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Text that is no number (or empty) puts the last value back.
        /// </summary>
        private void Commit(string text)
        {
            if (!TryParse(text, out var value))
            {
                _textBox.Text = NummericValue;
                return;
            }

            // The value is clamped first and rounded afterwards. Example with Minimum 0, Maximum
            // 10 and DecimalPlaces 1: 12.345 becomes 10, and 3.46 becomes 3.5.
            value = Math.Round(Math.Min(Maximum, Math.Max(Minimum, value)), Math.Max(0, Math.Min(15, DecimalPlaces)));
            var newValue = value.ToString(CultureInfo.InvariantCulture);
            _textBox.Text = newValue;
            // Comparing the text stops a re-commit of the same value, such as leaving the box
            // unchanged, from raising the event; typing 2.0 when 2 is stored ends as 2 and raises
            // nothing.
            if (newValue == NummericValue)
            {
                return;
            }

            // The property is set before the event is raised, so handlers already see the new
            // value; setting it also runs OnNummericValueChanged, which writes the same text into
            // the box again.
            NummericValue = newValue;
            NummericValueChanged?.Invoke(this, newValue);
        }

        private static bool TryParse(string text, out double value)
        {
            // Commas become points first, so 1,5 and 1.5 both parse as 1.5. Text that has both,
            // such as 1,234.5, then fails to parse, and null text fails as well.
            return double.TryParse(text?.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
