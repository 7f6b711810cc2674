/*
 * Code-behind for a WPF user control that loads its XAML and exposes a bindable GridWidth number.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.Common.Views 
{

    /// <summary>
    /// Interaktionslogik für CommonDimSpecsView.xaml
    /// </summary>
    public partial class CommonDimSpecsView : UserControl
    {
        /// <summary>
        /// Registered without metadata, so an unset GridWidth reads as the type default of 0.0.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty =
            DependencyProperty.Register("GridWidth", typeof(double), typeof(CommonDimSpecsView));
        public CommonDimSpecsView()
        {
            this.InitializeComponent();
        }
        public double GridWidth
        {
            get
            {
                // The cast holds because the registration only accepts double values for this
                // property.
                return (double)this.GetValue(GridWidthProperty);
            }
            set
            {
                this.SetValue(GridWidthProperty, value);
            }
        }
    }
}
