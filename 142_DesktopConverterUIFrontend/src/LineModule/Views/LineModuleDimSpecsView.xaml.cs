/*
 * Code-behind for a WPF user control that loads its XAML and exposes a bindable IsCombiSelected
 * flag, defaulting to false, for its markup or parent bindings.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.LineModule.Views
{
    /// <summary>
    /// Interaction logic for LineModuleDimSpecsView.xaml
    /// </summary>
    public partial class LineModuleDimSpecsView : UserControl
    {
        /// <summary>
        /// This property is registered separately from HeadersView's property of the same name,
        /// because each registration belongs to its own owner type.
        /// </summary>
        public static readonly DependencyProperty IsCombiSelectedProperty = DependencyProperty.Register("IsCombiSelected", typeof(bool), typeof(LineModuleDimSpecsView), new PropertyMetadata(false));

        public bool IsCombiSelected
        {
            get { return (bool)GetValue(IsCombiSelectedProperty); }
            set { SetValue(IsCombiSelectedProperty, value); }
        }

        public LineModuleDimSpecsView()
        {
            InitializeComponent();
        }
    }
}
