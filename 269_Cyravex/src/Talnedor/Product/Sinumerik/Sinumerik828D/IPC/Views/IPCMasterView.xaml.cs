/*
 * WPF user-control code-behind whose only behavior is loading its XAML-declared layout when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.IPC.Views
{
    /// <summary>
    /// Interaction logic for IPCMasterView.xaml
    /// </summary>
    public partial class IPCMasterView : UserControl
    {
        public IPCMasterView()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
