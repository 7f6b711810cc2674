/*
 * Code-behind for the ExistingDeviceSelectorWindow window; its constructor only loads the XAML
 * through InitializeComponent.
 */
namespace Cyravex.SelectionTool.Program.Modules.ExistingDeviceSelector.View
{
    #region Using

    using System.Windows;

    #endregion
    
    public partial class ExistingDeviceSelectorWindow : Window
    {
        public ExistingDeviceSelectorWindow()
        {
            InitializeComponent();
        }
    }
}
