/*
 * Code-behind that loads the control's markup and passes a hyperlink click on to its view model.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.CncSoftware.ViewModels;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.CncSoftware.Views
{
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing unless DataContext is a MasterViewModel with a non-null ShowEcoPackageHint
        /// command, which runs with a null parameter.
        /// </summary>
        private void Hyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            (DataContext as MasterViewModel)?.ShowEcoPackageHint?.Execute(null);
        }
    }
}
