/*
 * A WPF user control with no logic of its own; its layout comes from its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.Views
{
    public partial class EditAreaView : UserControl
    {
        public EditAreaView()
        {
            InitializeComponent();
        }
    }
}
