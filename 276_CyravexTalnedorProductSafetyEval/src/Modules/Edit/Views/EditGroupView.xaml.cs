/*
 * A WPF user control whose constructor only loads the element tree defined in its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.Views
{
    public partial class EditGroupView : UserControl
    {
        public EditGroupView()
        {
            InitializeComponent();
        }
    }
}
