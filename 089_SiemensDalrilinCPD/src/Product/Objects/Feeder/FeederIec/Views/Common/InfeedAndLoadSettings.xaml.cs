/*
 * WPF user control that lets a parent set or bind the text of its power and current labels through
 * two string dependency properties; the constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.Common
{
    public partial class InfeedAndLoadSettings : UserControl
    {
        /// <summary>
        /// Registered once for the type; an instance with no local or bound value reads this
        /// default string.
        /// </summary>
        public static readonly DependencyProperty PowerLabelTextProperty =
            DependencyProperty.Register(
                nameof(PowerLabelText),
                typeof(string),
                typeof(InfeedAndLoadSettings),
                new PropertyMetadata("ElectricalPowerLineSide_kW"));

        /// <summary>
        /// XAML bindings write through the dependency property directly, so keep this wrapper free
        /// of extra logic.
        /// </summary>
        public string PowerLabelText
        {
            get => (string)GetValue(PowerLabelTextProperty);
            set => SetValue(PowerLabelTextProperty, value);
        }

        public static readonly DependencyProperty CurrentLabelTextProperty =
            DependencyProperty.Register(
                nameof(CurrentLabelText),
                typeof(string),
                typeof(InfeedAndLoadSettings),
                new PropertyMetadata("RatedCurrent_A"));

        public string CurrentLabelText
        {
            get => (string)GetValue(CurrentLabelTextProperty);
            set => SetValue(CurrentLabelTextProperty, value);
        }

        public InfeedAndLoadSettings()
        {
            InitializeComponent();
        }
    }
}
