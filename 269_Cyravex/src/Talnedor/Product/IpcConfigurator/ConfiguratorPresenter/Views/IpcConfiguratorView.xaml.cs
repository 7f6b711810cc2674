/*
 * WPF user control whose layout is defined in XAML; the code-behind only loads it.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views {
    /// <summary>
    /// IpcConfiguratorView.xaml 的交互逻辑
    /// </summary>
    public partial class IpcConfiguratorView : UserControl {
        public IpcConfiguratorView() {
            // Builds the XAML-defined elements; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
