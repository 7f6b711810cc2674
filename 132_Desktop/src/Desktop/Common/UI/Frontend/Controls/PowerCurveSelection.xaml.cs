/*
 * Backs a WPF control with two bindable dependency properties: an untyped item list, defaulting to
 * null, and a ShowPowerCurves flag, defaulting to false. The CLR properties only forward to
 * GetValue and SetValue, so bindings and styles that write the dependency properties directly stay
 * in step with them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Controls
{
    /// <summary>
    /// Interaction logic for PowerCurveSelection.xaml
    /// </summary>
    public partial class PowerCurveSelection
    {
        public PowerCurveSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Public static index values, 0 and 1, shared by every instance rather than held per
        /// control.
        /// </summary>
        public static int WorkLoadOverWorkSpeedIndex = 0;
        public static int PowerOverWorkSpeedIndex = 1;

        public object ComboItemList
        {
            get
            {
                return GetValue(ComboItemListProperty);
            }

            set
            {
                SetValue(ComboItemListProperty, value);
            }
        }

        public bool ShowPowerCurves
        {
            get
            {
                // The cast cannot meet null because the property is registered as bool with a bool
                // default.
                return (bool)GetValue(PowerCurvesSelectedProperty);
            }
            set
            {
                SetValue(PowerCurvesSelectedProperty, value);
            }
        }

        public static readonly DependencyProperty ComboItemListProperty = DependencyProperty.Register("ComboItemList", typeof(object), typeof(PowerCurveSelection), new PropertyMetadata(null));

        /// <summary>
        /// Declared above the registration because static initializers run in textual order, so
        /// this is already set when the registration reads it.
        /// </summary>
        private static bool ShowPowerCurvesDefault { get; } = false;
        /// <summary>
        /// Registered under the name ShowPowerCurves to match the CLR wrapper, even though the
        /// field name differs; XAML resolves the property by its registered name.
        /// </summary>
        public static readonly DependencyProperty PowerCurvesSelectedProperty =
            DependencyProperty.Register("ShowPowerCurves",
                                        typeof(bool),
                                        typeof(PowerCurveSelection),
                                        new PropertyMetadata(ShowPowerCurvesDefault));
    }
}
