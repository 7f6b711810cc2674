/*
 * A WPF user control with no code beyond the constructor, which builds its XAML-defined elements.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.Views
{
    public partial class EditTwoChannelGroupView : UserControl
    {
        public EditTwoChannelGroupView()
        {
            InitializeComponent();
        }
    }
}
