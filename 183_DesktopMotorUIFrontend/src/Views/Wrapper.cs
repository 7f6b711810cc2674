using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.Views
{
    /// <summary>
    /// The limits live on a DependencyObject because a ValidationRule cannot hold bindings itself,
    /// and these properties can be bound.
    /// </summary>
    public class Wrapper : DependencyObject
    {
        public double DependencyMinLimit
        {
            get { return (double)GetValue(DependencyMinLimitProperty); }
            set { SetValue(DependencyMinLimitProperty, value); }
        }

        public double DependencyMaxLimit
        {
            get { return (double)GetValue(DependencyMaxLimitProperty); }
            set { SetValue(DependencyMaxLimitProperty, value); }
        }

        /// <summary>
        /// The default is double.MinValue, which leaves the lower bound open until it is bound.
        /// </summary>
        public static readonly DependencyProperty DependencyMinLimitProperty =
        DependencyProperty.Register
        (
            "DependencyMinLimit", typeof(double), typeof(Wrapper),
            new FrameworkPropertyMetadata(double.MinValue)
        );

        public static readonly DependencyProperty DependencyMaxLimitProperty =
        DependencyProperty.Register
        (
            "DependencyMaxLimit", typeof(double), typeof(Wrapper),
            new FrameworkPropertyMetadata(double.MaxValue)
        );
    }

    /// <summary>
    /// Validation rule for checking input is in min/max range or not.
    /// </summary>
    public class LimitValueValidation : ValidationRule
    {

        #region Properties
        /// <summary>
        /// Gets or sets the Wrapper object. The min/max range is defined there.
        /// </summary>
        public Wrapper Wrapper { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// When overridden in a derived class, performs validation checks on a value.
        /// </summary>
        /// <param name="value">The value from the binding target to check.</param>
        /// <param name="cultureInfo">The culture to use in this rule.</param>
        /// <returns>
        /// A <see cref="T:System.Windows.Controls.ValidationResult"/> object.
        /// </returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            bool isValid = false;

            // An empty or null entry counts as valid, so a cleared field is not flagged.
            // Non-string values are treated the same way.
            if (string.IsNullOrEmpty(value as string))
            {
                isValid = true;
            }
            else
            {
                // Parsing uses the invariant culture, not the culture passed in, so "1,5" fails
                // and "1.5" parses. Text that fails to parse stays invalid.
                if (double.TryParse(value as string, NumberStyles.Float, CultureInfo.InvariantCulture, out var inputValue))
                {
                    // Both bounds are inclusive. With min 0 and max 10, the inputs 0 and 10 pass
                    // and 10.01 fails. Wrapper must be set before any non-empty value is
                    // validated.
                    isValid = inputValue >= this.Wrapper.DependencyMinLimit && inputValue <= this.Wrapper.DependencyMaxLimit;
                }
            }

            return new ValidationResult(isValid, "");
        }
        #endregion

    }
}
