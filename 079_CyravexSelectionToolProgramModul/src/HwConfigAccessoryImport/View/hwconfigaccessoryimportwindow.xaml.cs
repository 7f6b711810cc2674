/*
 * Code-behind for the window that the module shows as a modal dialog; its constructor only loads
 * the content defined in XAML.
 */
using System.Windows;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigAccessoryImport.View
{
    /// <summary>
    /// Interaction logic for AssiWindow
    /// </summary>
    public partial class HwConfigAccessoryImportWindow : Window
    {
        #region Public Constructors

        public HwConfigAccessoryImportWindow()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
