/*
 * Code-behind for a WPF toolbar user control whose constructor loads the toolbar layout from its
 * XAML markup.
 */
using Desktop.Common.UI.Controls;
using System.Windows.Controls;

namespace Desktop.DQ.UI.WiringEditor
{
    /// <summary>
    /// Interaction logic for WiringEditorToolbar.xaml
    /// </summary>
    public partial class WiringEditorToolbar : UserControl
    {

        #region constructor       

        public WiringEditorToolbar()
        {
            // Builds the elements declared in the XAML; without this call the control shows
            // nothing and its named elements stay null.
            InitializeComponent();                       
        }

        #endregion







    }
}
