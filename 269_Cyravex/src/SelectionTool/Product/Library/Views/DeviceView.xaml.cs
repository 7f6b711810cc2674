namespace Cyravex.SelectionTool.Product.Library.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DeviceView.xaml
    /// </summary>
    public partial class DeviceView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads DeviceView.xaml; without it the control stays empty and
        /// bindings never attach.
        /// </summary>
        public DeviceView() => InitializeComponent();
    }
}
