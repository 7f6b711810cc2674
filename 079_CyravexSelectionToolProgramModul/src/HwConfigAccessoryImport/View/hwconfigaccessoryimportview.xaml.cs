/*
 * Code-behind for the accessory import user control; its constructor only loads the layout defined
 * in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigAccessoryImport.View
{
    public partial class HwConfigAccessoryImportView : UserControl
    {
        #region Public Constructors

        public HwConfigAccessoryImportView()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
