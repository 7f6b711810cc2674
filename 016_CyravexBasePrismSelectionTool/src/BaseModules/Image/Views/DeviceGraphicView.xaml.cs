using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views {
    public partial class DeviceGraphicView : UserControl {

        public DeviceGraphicView() {
            // Builds the elements declared in the XAML; without it the control stays empty.
            InitializeComponent();
        }

    }
}
