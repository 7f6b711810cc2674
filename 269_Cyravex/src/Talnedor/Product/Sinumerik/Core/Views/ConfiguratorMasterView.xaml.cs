/*
 * Code-behind for the configurator master view; the constructor only loads its XAML layout through
 * InitializeComponent and adds no further logic.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Windows.Extensions.ComponentOne;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Views
{
    /// <summary>
    /// Interaction logic for ConfiguratorMasterView.xaml
    /// </summary>
    public partial class ConfiguratorMasterView
    {
        public ConfiguratorMasterView()
        {
            InitializeComponent();
        }
    }
}
