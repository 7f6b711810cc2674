/*
 * Code-behind for a WPF user control that loads its XAML and exposes a bindable GridWidth value
 * that its markup or a parent binding can read and set.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.LineModule.Views.Combi
{
    /// <summary>
    /// Interaction logic for CombiDimSpecsView.xaml
    /// </summary>
    public partial class CombiDimSpecsView : UserControl
    {
        /// <summary>
        /// It is registered without metadata, so GridWidth defaults to 0.0 until something sets it.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register(nameof(GridWidth), typeof(double), typeof(CombiDimSpecsView));
     
        public CombiDimSpecsView()
        {
            InitializeComponent();
        }

        public double GridWidth
        {
            get { return (double)GetValue(GridWidthProperty); }
            set { SetValue(GridWidthProperty, value); }
        }
    }
}
