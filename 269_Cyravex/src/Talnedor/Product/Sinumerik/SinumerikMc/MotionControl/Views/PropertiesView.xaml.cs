/*
 * Code-behind for a WPF properties view that turns a mouse press on its read-more element into a
 * call to the view model's ReadMoreCommand.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.ViewModels;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Views
{
    public partial class PropertiesView : UserControl
    {
        public PropertiesView()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Casts DataContext directly, so the DataContext must be a PropertiesViewModel; the
        /// command runs with a null parameter on the tunneling preview event.
        /// </summary>
        private void ReadMore_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ((PropertiesViewModel)DataContext).ReadMoreCommand.Execute(null);
        }
    }
    
}
