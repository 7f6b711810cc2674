/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
namespace Cyravex.SelectionTool.Product.DeviceTag.View
{
    using System.Windows.Controls;

    public partial class MasterView : UserControl
    {
        #region Constructor

        public MasterView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
