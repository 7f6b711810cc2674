/*
 * Code-behind for MasterView; the constructor only loads the XAML layout through
 * InitializeComponent and holds no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Windows.Extensions.ComponentOne;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Views
{
    /// <summary>
    /// Interaction logic for OverviewMasterView.xaml
    /// </summary>
    public partial class MasterView
    {
        public MasterView()
        {
            InitializeComponent();
        }
    }
}
